/*
 * Gathers manual-queue field values for one work item and step definition and turns them into a
 * one-row JSON record. Each ManualQueueField carries a value and a zero-based column index. The
 * collection keeps the fields in insertion order, and GetRecords maps each index to an NVarChar
 * column name.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Data.Contracts.WorkItems;
using Newtonsoft.Json;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// IsReference = true makes the data contract serializer preserve object identity, so an
    /// instance reached twice is written once and referenced.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ManualQueueField : IManualQueueField
    {
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public int ColumnIndex { get; set; }
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// DisplayName is not set here and stays null until it is assigned.
        /// </summary>
        public ManualQueueField(string internalName, string value, int columnIndex)
        {
            InternalName = internalName;
            Value = value;
            ColumnIndex = columnIndex;
        }
    }

    public class ManualQueueFieldCollection : IManualQueueFieldCollection
    {

        public void Add(IManualQueueField field)
        {
            Fields.Add(field);
        }

        public System.Guid WorkItemId { get; set; }
        public System.Guid StepDefId { get; set; }
        
        private List<IManualQueueField> Fields = new List<IManualQueueField>();

        public ManualQueueFieldCollection()
        {
            
        }

        /// <summary>
        /// Takes both IDs from the parent work item; the parameterless constructor leaves them at
        /// their type defaults.
        /// </summary>
        public ManualQueueFieldCollection(WorkItem parentItem)
        {
            WorkItemId = parentItem.GUID;
            StepDefId = parentItem.ActivityDefinition.ID;
        }

        /// <summary>
        /// One row (ItemID, StepDefinitionID, NVarChar1..NVarChar9) as a JSON array, the value at each field's column.
        /// </summary>
        public string GetRecords()
        {
            var record = new Dictionary<string, object>
            {
                { "ItemID", WorkItemId },
                { "StepDefinitionID", StepDefId }
            };

            // Each element is cast to ManualQueueField, so any other IManualQueueField
            // implementation in the list throws InvalidCastException.
            foreach (ManualQueueField field in Fields)
            {
                // The column index is shifted by one: ColumnIndex 0 writes NVarChar1 and
                // ColumnIndex 4 writes NVarChar5. Fields that share an index overwrite each other,
                // so the last one added wins.
                record["NVarChar" + (field.ColumnIndex + 1)] = field.Value;
            }

            // The record is wrapped in a single-element array, so the output is always a JSON
            // array of rows.
            return JsonConvert.SerializeObject(new[] { record });
        }
    }
}
