using System;
using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IDocument
    {
        IDictionary<String, IDictionary<String, String>> Metadata { get; }
        IDocumentFiles Files { get; }
        IPages Pages { get; }
        void SetMetadata(string classKey, string valueKey, string value);
    }
}
