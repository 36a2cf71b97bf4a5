/*
 * Maps the exact name of a work item level (Batch, Document, Page or Job) to a WorkItemType, and
 * throws on empty or unknown text.
 */
using Capture.Core.Data.Contracts.Configuration;
using System;

namespace Capture.Core.Data.Configuration
{
    public class WorkItemTypeHelper
    {
        public static WorkItemType Parse(String name)
        {
            // Unlike the other type helpers, there is no lower-casing and no one-letter code, so
            // "batch" or "B" reach the unsupported-type error.
            switch (name)
            {
                case "Batch":
                    return WorkItemType.Batch;
                case "Document":
                    return WorkItemType.Document;
                case "Page":
                    return WorkItemType.Page;
                case "Job":
                    return WorkItemType.Job;

                case "":
                    throw new Exception("Work item type was not specified");

                default:
                    throw new Exception(string.Format("Work item type '{0}' is not supported", name));
            }
        }
    }
}
