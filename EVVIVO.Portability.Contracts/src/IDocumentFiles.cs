using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IDocumentFiles : IEnumerable<IDocumentFile>
    {
        IDocumentFile Add(string path, DocumentFileType type);
    }
}
