using System.Runtime.Serialization;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    [DataContract]
    public class DocumentFiles : ContainerFiles<DocumentFile, DocumentFileType, IDocumentFile>, IDocumentFiles
    {
    }
}
