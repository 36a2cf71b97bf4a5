/*
 * Ordered documents indexable by Guid or position, with settable indexers, add, insert, reorder,
 * remove and clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Capture.Core.Data.Contracts.WorkItems
{
    public interface IDocumentCollection : IEnumerable<IDocument>
    {
        IDocument lastDoc { get; set; }
        /// <summary>
        /// Hides the generic enumerator, so foreach on this interface type yields object unless the
        /// loop variable is typed.
        /// </summary>
        new IEnumerator GetEnumerator();
        IDocument this[Guid GUID] { get; set; }
        IDocument this[int index] { get; set; }
        void Remove(IDocument document, Boolean permanent);
        void ReorderDocument(IDocument document, int newIndex);
        IDocument Add(IDocument doc);
        void Insert(int index, IDocument document);
        void Clear();
    }
}
