using System;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// A document's file, linked by DocumentId, with location, name, extension, size, type and
    /// get-only FullPath.
    /// </summary>
    public interface IDocumentFile
    {
        Guid Id { get; set; }
        Guid DocumentId { get; set; }
        string Location { get; set; }
        string FileName { get; set; }
        string Extension { get; set; }
        long FileSize { get; set; }
        DocumentFileType Type { get; set; }
        string FullPath { get; }
    }
}
