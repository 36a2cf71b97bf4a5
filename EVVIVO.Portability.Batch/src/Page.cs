using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ionic.Zip;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    [DataContract]
    [KnownType(typeof(PageFiles))]
    public class Page : IPage
    {
        /// <param name="folder">The folder in the container that holds the page's files.</param>
        public Page(string folder, ZipFile zipRef)
        {
            ZipRef = zipRef;
            Files = new PageFiles { Folder = folder, ZipRef = zipRef };
        }

        [DataMember]
        public IDictionary<String, IDictionary<String, String>> Metadata { get; set; } = new Dictionary<String, IDictionary<String, String>>();

        [DataMember]
        public IPageFiles Files { get; set; }

        public ZipFile ZipRef { get; set; }
    }
}
