using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Data.Contracts.WorkItems;
using Microsoft.SqlServer.Server;

namespace Capture.Core.Data.WorkItems
{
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

        public ManualQueueFieldCollection(WorkItem parentItem)
        {
            WorkItemId = parentItem.GUID;
            StepDefId = parentItem.ActivityDefinition.ID;
        }

        public IEnumerable<SqlDataRecord> GetRecords()
        {
            List<SqlDataRecord> records = new List<SqlDataRecord>();

            SqlDataRecord dataRecord = new SqlDataRecord(new SqlMetaData("ItemID", SqlDbType.UniqueIdentifier),
                                           new SqlMetaData("StepDefinitionID", SqlDbType.UniqueIdentifier),
                                           new SqlMetaData("NVarChar1", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar2", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar3", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar4", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar5", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar6", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar7", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar8", SqlDbType.NVarChar, 255),
                                           new SqlMetaData("NVarChar9", SqlDbType.NVarChar, 255)
                                           );

            dataRecord.SetGuid(0, WorkItemId);
            dataRecord.SetGuid(1, StepDefId);

            foreach (ManualQueueField field in Fields)
            {
                dataRecord.SetString(field.ColumnIndex+2, field.Value);
            }

            records.Add(dataRecord);

            return records;
        }
    }
}
