using System.Collections.Generic;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// Manual queue changes: new items, a HighestID value, and int item IDs.
    /// </summary>
    public interface IManualQueueDelta
    {
        List<IManualQueueItem> NewItems { get; set; }
        int HighestID { get; set; }
        List<int> ItemIDs { get; set; }
    }
}
