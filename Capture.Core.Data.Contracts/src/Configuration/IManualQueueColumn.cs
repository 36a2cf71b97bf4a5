/*
 * Describes one manual queue column with internal and display names, a formula, a position index,
 * the owning activity definition's Guid and a data type string.
 */
using System;
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Configuration
{
    public interface IManualQueueColumn
    {
        int Id { get; set; }
        [DataMember]
        string InternalName { get; set; }
        string DisplayName { get; set; }
        string Formula { get; set; }
        int Index { get; set; }
        Guid ActivityDefinitionID { get; set; }
        string DataType { get; set; }
    }
}
