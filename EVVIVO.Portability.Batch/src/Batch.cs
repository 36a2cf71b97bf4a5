using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ionic.Zip;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    [DataContract]
    [KnownType(typeof(Documents))]
    public class Batch
    {
        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public IDictionary<String, IDictionary<String, String>> Metadata { get; set; } = new Dictionary<String, IDictionary<String, String>>();

        [DataMember]
        public IDocuments Documents { get; set; } = new Documents();

        public ZipFile ZipRef { get; set; }
    }
}
