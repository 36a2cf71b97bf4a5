using System;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// A page's file, linked by PageId, with name, extension, size, type, location, version and
    /// get-only FullPath.
    /// </summary>
    public interface IPageFile
    {
        Guid Id { get; set; }
        Guid PageId { get; set; }
        string FileName { get; set; }
        string Extension { get; set; }
        long FileSize { get; set; }
        PageFileType Type { get; set; }
        string Location { get; set; }
        string FullPath { get; }
        int Version { get; set; }
    }
}
