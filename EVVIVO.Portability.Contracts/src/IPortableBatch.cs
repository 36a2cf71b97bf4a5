using System;
using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IPortableBatch
    {
        String Name { get; set; }
        IDictionary<String, IDictionary<String, String>> Metadata { get; }
        IDocuments Documents { get; }
        void SetMetadata(string classKey, string valueKey, string value);
        void Save();
    }
}
