/*
 * Holds one configured manual queue column as a serializable data contract: internal and display
 * names, formula, position, data type and an activity definition Guid. Instances are built empty,
 * copied from an API-side column or any IManualQueueColumn, or set field by field, and only the
 * field-by-field constructor assigns Id.
 */
using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Configuration;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// IsReference makes the serializer keep object identity, so one instance referenced twice in a
    /// graph is written once and comes back as a single shared object.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ManualQueueColumn))]
    public class ManualQueueColumn : IManualQueueColumn
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string Formula { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public Guid ActivityDefinitionID { get; set; }
        [DataMember]
        public string DataType { get; set; }

        public ManualQueueColumn()
        {
        }

        /// <summary>
        /// Copies every field except Id, which stays 0; a null argument throws
        /// NullReferenceException on the first property read.
        /// </summary>
        public ManualQueueColumn(Api.Configuration.ManualQueueColumn manualQueueColumnApi)
        {
            InternalName = manualQueueColumnApi.InternalName;
            DisplayName = manualQueueColumnApi.DisplayName;
            Formula = manualQueueColumnApi.Formula;
            Index = manualQueueColumnApi.Index;
            ActivityDefinitionID = manualQueueColumnApi.ActivityDefinitionID;
            DataType = manualQueueColumnApi.DataType;
        }

        /// <summary>
        /// Like the API copy, Id is not carried over, so copying a stored column with Id 7 yields
        /// one with Id 0.
        /// </summary>
        public ManualQueueColumn(IManualQueueColumn manualQueueColumn)
        {
            InternalName = manualQueueColumn.InternalName;
            DisplayName = manualQueueColumn.DisplayName;
            Formula = manualQueueColumn.Formula;
            Index = manualQueueColumn.Index;
            ActivityDefinitionID = manualQueueColumn.ActivityDefinitionID;
            DataType = manualQueueColumn.DataType;
        }

        public ManualQueueColumn(int id, string internalName, string displayName, string formula, int index, Guid activityDefinitionId, string dataType)
        {
            Id = id;
            InternalName = internalName;
            DisplayName = displayName;
            Formula = formula;
            Index = index;
            ActivityDefinitionID = activityDefinitionId;
            DataType = dataType;
        }
    }
}
