/*
 * Stores, retrieves and purges document files by Guid; the fileType of Store defaults to ".tiff".
 */
using System;
using System.IO;

namespace WebCapture.Contracts.Structure
{
    public interface IDocumentFileCache
    {
        DocumentFile Retrieve(Guid documentFileId);
        bool Store(Guid documentFileId, Stream documentFileStream, string fileType = ".tiff");
        bool Purge(Guid documentFileId);
    }
}
