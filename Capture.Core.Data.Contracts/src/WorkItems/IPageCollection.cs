/*
 * Ordered pages of one document, with get-only Guid and position indexers, add, insert, reorder,
 * remove and clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Capture.Core.Data.Contracts.WorkItems
{
    public interface IPageCollection : IEnumerable<IPage>
    {
        Guid ParentDocumentId { get; set; }
        /// <summary>
        /// Hides the generic enumerator, so untyped foreach yields object.
        /// </summary>
        new IEnumerator GetEnumerator();
        IPage this[Guid GUID] { get; }
        IPage this[int index] { get; }
        void Remove(IPage page);
        void Insert(int index, IPage page);
        void ReorderPage(IPage page, int newIndex);
        IPage Add(IPage page);
        void Clear();
    }
}
