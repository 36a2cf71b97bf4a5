/*
 * Supplies the relative file name of the log SQLite store, read-only.
 */
namespace WebCapture.Contracts.Config
{
    public interface ILogSQLiteConfig
    {
        string LogRelativeFileName { get; }
    }
}
