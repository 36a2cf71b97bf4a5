using System.Collections.Generic;

namespace Capture.Core.Data.Api.WorkItems
{
    /// <summary>
    /// Dynamic data store for Works and Tasks.
    /// Can either be used by type, or in a general way.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    [System.Serializable]
    public class Metadata : System.Collections.IEnumerable
    {
        /// <summary>
        /// Gets or sets dictionary of dictionaries
        /// </summary>
        /// <remarks>The design tries to access items as items[classKey][valueKey] = "something"</remarks>
        public IDictionary<string, IDictionary<string, string>> Items { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Metadata"/> class with empty items
        /// </summary>
        public Metadata()
        {
            Items = new Dictionary<string, IDictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Metadata"/> class with items
        /// </summary>
        /// <param name="parentItemId">ID of the item with which the metadata is associated</param>
        /// <param name="items">The metadata tables, group of metadata key-value pairs</param>
        public Metadata(System.Guid parentItemId, System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<string, string>> items = null)
        {
            if (items == null)
            {
                Items = new Dictionary<string, IDictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                Items = items;
            }           
        }

        /// <summary>
        /// Gets a value in the dictionary for a particular class value pair, or sets it.
        /// </summary>
        /// <param name="classKey">High level table: i.e. Columns, Tables, Form_MultiIntegerConfiguration, etc.</param>
        /// <param name="valueKey">Second level row: i.e. name, id, keys</param>
        /// <returns>string representation of obtained value, null if it cannot be found.  </returns>
        public string this[string classKey, string valueKey]
        {
            get
            {
                if (Items.ContainsKey(classKey) == false)
                {
                    Items.Add(classKey, new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase));
                }

                if (Items[classKey].ContainsKey(valueKey))
                {
                    return Items[classKey][valueKey];
                }

                return null;
            }

            set
            {
                if (Items.ContainsKey(classKey))
                {
                    Items[classKey][valueKey] = value;
                }
                else
                {
                    Items.Add(classKey, new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase) { { valueKey, value } });
                }
            }
        }

        /// <summary>
        /// Retrieves the data of a table
        /// </summary>
        /// <param name="classKey">Key of the specific data set</param>
        /// <returns>Value of the specific data set</returns>
        public IDictionary<string, string> this[string classKey]
        {
            get
            {
                if (Items.ContainsKey(classKey))
                {
                    return Items[classKey];
                }
                else
                {
                    Items.Add(classKey, new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase));
                    return Items[classKey];
                }
            }
        }

        /// <summary>
        /// Gets an enumerator
        /// </summary>
        /// <returns>Enumerator</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
