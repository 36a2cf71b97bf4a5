/*
 * Stores a work item's metadata as a two-level string map (class key, then value key, then value),
 * together with the parent item's id and work item type. Inner maps created here compare keys
 * case-insensitively by ordinal. The outer map does too, unless a caller supplies its own through
 * the constructor or the Items setter. The two-key indexer returns null for a missing value and,
 * on write, creates or updates the inner map. The one-key indexer returns the inner map itself,
 * creating it if it is absent.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

using Capture.Core.Data.Contracts;

#endregion


namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// Items is set only by the two parameterized constructors. After the parameterless one it
    /// stays null until assigned, and both indexers would then throw NullReferenceException.
    /// </summary>
    public class Metadata : IMetadata
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Metadata()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentItemId"></param>
        /// <param name="parentWorkItemType"></param>
        /// <param name="items"></param>
        public Metadata(Guid parentItemId,
            WorkItemType parentWorkItemType,
            IDictionary<string, IDictionary<string, string>> items = null)
        {
            ParentItemId = parentItemId;
            ParentWorkItemType = parentWorkItemType;
            if (items == null)
            {
                Items = new Dictionary<string, IDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                // A supplied dictionary is used as is, so its own comparer decides whether class
                // keys ignore case. Inner maps added later by the indexers still ignore case.
                Items = items;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="workitem"></param>
        public Metadata(IWorkItem workitem)
        {
            ParentItemId = workitem.GUID;
            ParentWorkItemType = workitem.WorkItemType;
            Items = new Dictionary<string, IDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        }
        #endregion


        #region public members 
        public string this[string classKey, string valueKey]
        {
            get
            {
                // Reading has a side effect: an unknown class key gets an empty inner map. For
                // example, reading ["A","x"] on empty metadata returns null but leaves Items
                // holding key "A".
                if (!Items.ContainsKey(classKey))
                {
                    Items.Add(classKey, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
                }

                if (Items[classKey].ContainsKey(valueKey))
                {
                    return Items[classKey][valueKey];
                }

                return null;
            }
            set
            {
                // For an existing class key, the value key is added or overwritten. Otherwise a
                // new inner map is created with that single pair. A null value is stored as an
                // entry and reads back null, just like a missing one.
                if (Items.ContainsKey(classKey))
                {
                    Items[classKey][valueKey] = value;
                }
                else
                {
                    Items.Add(classKey, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {{valueKey, value}});
                }
            }
        }

        /// <summary>
        /// The inner map is returned live, so changes made through it show up in Items.
        /// </summary>
        public IDictionary<string, string> this[string classKey]
        {
            get
            {
                if (!Items.ContainsKey(classKey))
                {
                    Items.Add(classKey, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
                }

                return Items[classKey];
            }
        }
        #endregion

        #region Implmenetation of IMetadata 
        public Guid ParentItemId { get; set; }

        public WorkItemType ParentWorkItemType { get; set; }

        public IDictionary<string, IDictionary<string, string>> Items { get; set; }
        #endregion
    }
}
