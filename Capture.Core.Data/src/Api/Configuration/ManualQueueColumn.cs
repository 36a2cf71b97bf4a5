/*
 * Describes one manual queue column: internal and display names, formula, position index, data
 * type and activity definition id. Instances come from the configuration record, either directly
 * or through the implicit conversion, or from a copy of another instance.
 */
using System;
using ManualQueueColumnDto = Capture.Core.Data.Configuration.ManualQueueColumn;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class ManualQueueColumn
    {
        public string InternalName { get; set; }
        public string DisplayName { get; set; }
        public string Formula { get; set; }
        public int Index { get; set; }
        public Guid ActivityDefinitionID { get; set; }
        public string DataType { get; set; }

        public ManualQueueColumn() { }

        /// <summary>
        /// Reads the record type directly rather than an interface, and all six values carry over
        /// under the same names.
        /// </summary>
        internal ManualQueueColumn(ManualQueueColumnDto manualQueueColumn)
        {
            InternalName = manualQueueColumn.InternalName;
            DisplayName = manualQueueColumn.DisplayName;
            Formula = manualQueueColumn.Formula;
            Index = manualQueueColumn.Index;
            ActivityDefinitionID = manualQueueColumn.ActivityDefinitionID;
            DataType = manualQueueColumn.DataType;
        }
        internal ManualQueueColumn(ManualQueueColumn manualQueueColumnApi)
        {
            InternalName = manualQueueColumnApi.InternalName;
            DisplayName = manualQueueColumnApi.DisplayName;
            Formula = manualQueueColumnApi.Formula;
            Index = manualQueueColumnApi.Index;
            ActivityDefinitionID = manualQueueColumnApi.ActivityDefinitionID;
            DataType = manualQueueColumnApi.DataType;
        }

        /// <summary>
        /// A null record makes the constructor throw NullReferenceException, because it reads
        /// members without a check.
        /// </summary>
        public static implicit operator ManualQueueColumn(ManualQueueColumnDto manualQueueColumn)
        {
            return new ManualQueueColumn(manualQueueColumn);
        }

    }

}
