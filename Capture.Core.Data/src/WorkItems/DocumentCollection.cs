using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// The documents of a batch in their order; an added document keeps its Index, the other changes set each Index to its position.
    /// </summary>
    [CollectionDataContract(Name = "DocumentCollection")]
    [KnownType(typeof(DocumentCollection))]
    public class DocumentCollection : IDocumentCollection
    {
        private readonly List<IDocument> _documents = new List<IDocument>();

        public Guid BatchId { get; set; }

        public IDocument lastDoc { get; set; }

        public DocumentCollection()
        {
        }

        public DocumentCollection(Batch batch)
        {
            BatchId = batch.GUID;
        }

        public IDocument this[Guid GUID]
        {
            get { return _documents.SingleOrDefault(d => d.GUID == GUID); }
            set { _documents[_documents.FindIndex(d => d.GUID == GUID)] = value; }
        }

        public IDocument this[int index]
        {
            get { return _documents[index]; }
            set { _documents[index] = value; }
        }

        public IDocument Add(IDocument doc)
        {
            _documents.Add(doc);
            doc.BatchID = BatchId;
            lastDoc = doc;
            return doc;
        }

        public void Insert(int index, IDocument document)
        {
            _documents.Insert(index, document);
            document.BatchID = BatchId;
            lastDoc = document;
            Reindex();
        }

        public void Remove(IDocument document, bool permanent)
        {
            _documents.RemoveAll(d => d.GUID == document.GUID);
            Reindex();
        }

        public void ReorderDocument(IDocument document, int newIndex)
        {
            _documents.RemoveAll(d => d.GUID == document.GUID);
            _documents.Insert(Math.Min(Math.Max(newIndex, 0), _documents.Count), document);
            Reindex();
        }

        public void Clear()
        {
            _documents.Clear();
            lastDoc = null;
        }

        public IEnumerator GetEnumerator()
        {
            return _documents.GetEnumerator();
        }

        IEnumerator<IDocument> IEnumerable<IDocument>.GetEnumerator()
        {
            return _documents.GetEnumerator();
        }

        private void Reindex()
        {
            for (int i = 0; i < _documents.Count; i++)
            {
                _documents[i].Index = i;
            }
        }
    }
}
