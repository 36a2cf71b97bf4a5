/*
 * A batch work item with name, SLA minutes, creation date, documents, Save and Delete.
 */
using System;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Contracts.WorkItems
{
    public interface IBatch : IWorkItem
    {
        string Name { get; set; }

        Int32 SlaMinutes { get; set; }

        DateTime CreationDate { get; set; }

        /// <summary>
        /// Hides IWorkItem's WorkItemType property of the same type.
        /// </summary>
        WorkItemType WorkItemType { get; set; }

        IDocumentCollection Documents { get; set; }

        void Save();

        void Delete();
    }
}
