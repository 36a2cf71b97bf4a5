/*
 * A plain data record for one file attached to a document: its own id, the owning document's id,
 * where it sits on disk, its size and its type. The two overloaded constructors fill every
 * property, either from separate values or by copying another IDocumentFile.
 */
using System;
using Alphaleonis.Win32.Filesystem;
using Capture.Core.Data.Contracts.WorkItems;


namespace Capture.Core.Data.WorkItems 
{
    /// <summary>
    /// Represents a DocumentFile relationship in the workflow logic system
    /// </summary>
    public class DocumentFile : IDocumentFile
    {
        public Guid Id { get; set; }
        public Guid DocumentId { get; set; }

        public string Location { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }
        public long FileSize { get; set; }

        public DocumentFileType Type { get; set; }

        /// <summary>
        /// Built on each read, so changing Location, FileName or Extension changes the path at
        /// once. Extension is appended directly, so it must carry its leading dot: Location
        /// "C:\cache\d", FileName "scan" and Extension ".tif" give "C:\cache\d\scan.tif".
        /// </summary>
        public string FullPath
        {
            get
            {
                return Path.Combine(Location, FileName + Extension);
            }
        }

        public DocumentFile()
        {
            
        }

        public DocumentFile(Guid id, Guid documentId, string location, string fileName, string extension, long fileSize, DocumentFileType type)
        {
            Id = id;
            DocumentId = documentId;
            Location = location;
            FileName = fileName;
            Extension = extension;
            FileSize = fileSize;
            Type = type;
        }

        /// <summary>
        /// Copies all seven properties from the given IDocumentFile, including Id.
        /// </summary>
        public DocumentFile(IDocumentFile documentFile)
        {
            Id = documentFile.Id;
            DocumentId = documentFile.DocumentId;
            Location = documentFile.Location;
            FileName = documentFile.FileName;
            Extension = documentFile.Extension;
            FileSize = documentFile.FileSize;
            Type = documentFile.Type;
        }
    }
}
