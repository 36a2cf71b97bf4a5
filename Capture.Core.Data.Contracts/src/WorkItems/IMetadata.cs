using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// Metadata for a parent item by Guid and type, as nested string dictionaries.
    /// </summary>
    public interface IMetadata
    {
        Guid ParentItemId { get; set; }
        WorkItemType ParentWorkItemType { get; set; }
        IDictionary<string, IDictionary<string, string>> Items { get; set; }
    }
}
