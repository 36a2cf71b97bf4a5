using System.Collections.Generic;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// Pairs a manual queue's column definitions with its item rows.
    /// </summary>
    public interface IManualQueueActivity
    {
        List<IManualQueueColumn> Columns { get; set; }
        List<IManualQueueItem> Items { get; set; }
    }
}
