using System.Collections.Generic;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// A document work item holding its page collection and file list.
    /// </summary>
    public interface IDocument : IWorkItem
    {
        IPageCollection Pages { get; set; }
        List<IDocumentFile> Files { get; set; }
    }
}
