using System;
using System.Collections.Generic;

namespace Capture.Core.Data.Api.WorkItems
{
    /// <summary>
    /// API implementation of Capture.Core.Data.WorkItems.ManualQueueItem
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed Consistency with underlying library.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed Consistency with underlying library.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Reviewed")]
    public class ManualQueueItem
    {
        /// <summary>
        /// Gets or sets the unique id of the manual queue item
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the manual queue item
        /// </summary>
        public System.Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the activity ID of the manual queue item
        /// </summary>
        public System.Guid ActivityDefinitionID { get; set; }

        /// <summary>
        /// Gets or sets entry date
        /// </summary>
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// Gets or sets the queue owner id
        /// </summary>
        public int? UserId { get; set; }

        /// <summary>
        /// Gets or sets the queue owner token
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// Gets or sets string sum of display fields
        /// </summary>
        public string Display
        {
            get
            {
                string displayString = "";
                foreach (KeyValuePair<int, string> kvp in DisplayFields)
                {
                    displayString += kvp.Key + ":" + kvp.Value + ";";
                }
                return displayString;
            }
            set 
            { 
            }
        }

        /// <summary>
        /// Gets or sets a sorted dictionary of display strings by their order
        /// </summary>
        public SortedDictionary<int, string> DisplayFields = new SortedDictionary<int, string>();

        /// <summary>
        /// Converts an internal implementation of manual queue to the public API
        /// </summary>
        /// <param name="manualQueueItem">The manual queue item of the internal type</param>
        internal ManualQueueItem(Data.WorkItems.ManualQueueItem manualQueueItem)
        {
            Id = manualQueueItem.ID;
            ItemId = manualQueueItem.ItemID;
            ActivityDefinitionID = manualQueueItem.ActivityDefinitionId;
            EntryDate = manualQueueItem.EntryDate;
            UserId = manualQueueItem.UserID;
            UserToken = manualQueueItem.UserToken;

            foreach (KeyValuePair<int, string> display in manualQueueItem.DisplayFields)
            {
                DisplayFields.Add(display.Key, display.Value);
            }
        }

        /// <summary>
        /// Simplifies conversion from the inner API representation to the outer API
        /// </summary>
        /// <param name="manualQueueItem">A manual queue item of the internal type</param>
        /// <returns>A manual queue item of the external type</returns>
        public static implicit operator ManualQueueItem(Data.WorkItems.ManualQueueItem manualQueueItem)
        {
            return new ManualQueueItem(manualQueueItem);
        }
    }
}
