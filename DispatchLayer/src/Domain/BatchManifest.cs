using System;
using System.Collections.Generic;
using Batch.MAH.Domain.Services;

namespace DispatchLayer.Domain
{
    /// <summary>
    /// batch.json: what a batch holds, kept in its working folder while it is built and packed first into its container.
    /// </summary>
    internal class BatchManifest
    {
        public Guid BatchId { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public List<BatchMetadataParameterValue> Metadata { get; set; } = new List<BatchMetadataParameterValue>();
        public List<DocumentEntry> Documents { get; set; } = new List<DocumentEntry>();
    }

    internal class DocumentEntry
    {
        public Guid DocumentId { get; set; }
        public List<BatchMetadataParameterValue> Metadata { get; set; } = new List<BatchMetadataParameterValue>();
        public List<FileEntry> Files { get; set; } = new List<FileEntry>();
        public List<PageEntry> Pages { get; set; } = new List<PageEntry>();
    }

    internal class PageEntry
    {
        public Guid PageId { get; set; }
        public List<BatchMetadataParameterValue> Metadata { get; set; } = new List<BatchMetadataParameterValue>();
        public List<FileEntry> Files { get; set; } = new List<FileEntry>();
    }

    internal class FileEntry
    {
        public Guid FileId { get; set; }
        public string FileType { get; set; }
        public int? Version { get; set; }
        public string FileName { get; set; }
        public string MimeType { get; set; }

        /// <summary>
        /// The file's name in the working folder and its entry's name in the container.
        /// </summary>
        public string Entry { get; set; }
    }

    /// <summary>
    /// The .info file beside a batch: which batch it is and, once packed, its container's file name and size.
    /// </summary>
    internal class BatchInfo
    {
        public Guid BatchId { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public string Container { get; set; }
        public long? Size { get; set; }
    }
}
