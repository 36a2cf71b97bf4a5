using System;
using System.Collections.Generic;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// A page work item with location, parent batch and document Guids, origin file name and page
    /// files.
    /// </summary>
    public interface IPage : IWorkItem
    {
        string Location { get; set; }
        Guid ParentBatchId { get; set; }
        Guid ParentDocumentId { get; set; }
        string OriginFileName { get; set; }
        IList<IPageFile> PageFiles { get; set; }
    }
}
