using System;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// Raw image bytes of one page, keyed by PageId.
    /// </summary>
    public interface IPageImageBinary
    {
        Guid PageId { get; set; }
        byte[] ImageBytes { get; set; }
    }
}
