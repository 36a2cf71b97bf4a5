using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// The pages of a document in their order; an added page keeps its Index, the other changes set each Index to its position.
    /// </summary>
    [CollectionDataContract(Name = "PageCollection")]
    [KnownType(typeof(PageCollection))]
    public class PageCollection : IPageCollection
    {
        private readonly List<IPage> _pages = new List<IPage>();

        public Guid ParentDocumentId { get; set; }

        public IPage this[Guid GUID]
        {
            get { return _pages.SingleOrDefault(p => p.GUID == GUID); }
        }

        public IPage this[int index]
        {
            get { return _pages[index]; }
        }

        public IPage Add(IPage page)
        {
            _pages.Add(page);
            return page;
        }

        public void Insert(int index, IPage page)
        {
            _pages.Insert(index, page);
            Reindex();
        }

        public void Remove(IPage page)
        {
            _pages.RemoveAll(p => p.GUID == page.GUID);
            Reindex();
        }

        public void ReorderPage(IPage page, int newIndex)
        {
            _pages.RemoveAll(p => p.GUID == page.GUID);
            _pages.Insert(Math.Min(Math.Max(newIndex, 0), _pages.Count), page);
            Reindex();
        }

        public void Clear()
        {
            _pages.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _pages.GetEnumerator();
        }

        IEnumerator<IPage> IEnumerable<IPage>.GetEnumerator()
        {
            return _pages.GetEnumerator();
        }

        private void Reindex()
        {
            for (int i = 0; i < _pages.Count; i++)
            {
                _pages[i].Index = i;
            }
        }
    }
}
