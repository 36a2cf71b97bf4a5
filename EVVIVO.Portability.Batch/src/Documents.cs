using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ionic.Zip;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    [DataContract]
    public class Documents : IDocuments
    {
        [DataMember]
        private List<Document> _documents = new List<Document>();

        public ZipFile ZipRef { get; set; }

        public IDocument Add()
        {
            var document = new Document("Documents/" + (_documents.Count + 1) + "/", ZipRef);
            _documents.Add(document);
            return document;
        }

        public IEnumerator<IDocument> GetEnumerator()
        {
            return _documents.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
