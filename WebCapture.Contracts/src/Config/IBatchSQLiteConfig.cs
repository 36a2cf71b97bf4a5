/*
 * Supplies the relative file name of the batch SQLite store, read-only.
 */
namespace WebCapture.Contracts.Config
{
    public interface IBatchSQLiteConfig
    {
        string BatchRelativeFileName { get; }
    }
}
