/*
 * Supplies the relative file name of the image SQLite store, read-only.
 */
namespace WebCapture.Contracts.Config
{
    public interface IImageSQLiteConfig
    {
        string ImageRelativeFileName { get; }
    }
}
