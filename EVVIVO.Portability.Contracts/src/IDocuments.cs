using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IDocuments : IEnumerable<IDocument>
    {
        IDocument Add();
    }
}
