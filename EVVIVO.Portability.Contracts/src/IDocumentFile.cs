using System;
using System.IO;

namespace EVVIVO.Portability.Contracts
{
    public interface IDocumentFile
    {
        String Name { get; }
        DocumentFileType Type { get; }
        Stream FileStream { get; }
    }
}
