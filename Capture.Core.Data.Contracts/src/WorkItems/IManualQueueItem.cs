/*
 * One manual queue row: int ID, item, activity and definition Guids, entry date, optional user,
 * token and display text.
 */
using System;

namespace Capture.Core.Data.Contracts.WorkItems
{
    public interface IManualQueueItem
    {
        int ID { get; set; }
        Guid ItemID { get; set; }
        Guid ActivityId { get; set; }
        Guid ActivityDefinitionId { get; set; }
        DateTime EntryDate { get; set; }
        int? UserID { get; set; }
        string UserToken { get; set; }
        string Display { get; set; }

        /// <summary>
        /// Takes a column index, value and type string.
        /// </summary>
        void AddDisplayField(int index, object value, string type);
    }
}
