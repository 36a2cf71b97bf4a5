/*
 * Supplies the relative file name of the document-file SQLite store, read-only.
 */
namespace WebCapture.Contracts.Config
{
    public interface IDocumentFileSQLiteConfig
    {
        string DocumentFileRelativeFileName { get; }
    }
}
