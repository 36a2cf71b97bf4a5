using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ionic.Zip;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    [DataContract]
    [KnownType(typeof(DocumentFiles))]
    [KnownType(typeof(Pages))]
    public class Document : IDocument
    {
        /// <param name="folder">The folder in the container that holds the document's files and pages.</param>
        public Document(string folder, ZipFile zipRef)
        {
            Files = new DocumentFiles { Folder = folder, ZipRef = zipRef };
            Pages = new Pages { Folder = folder + "Pages/", ZipRef = zipRef };
        }

        [DataMember]
        public IDictionary<String, IDictionary<String, String>> Metadata { get; set; } = new Dictionary<String, IDictionary<String, String>>();

        [DataMember]
        public IDocumentFiles Files { get; set; }

        [DataMember]
        public IPages Pages { get; set; }

        public void SetMetadata(string classKey, string valueKey, string value)
        {
            if (!Metadata.ContainsKey(classKey))
            {
                Metadata.Add(classKey, new Dictionary<string, string>());
            }
            Metadata[classKey][valueKey] = value;
        }
    }
}
