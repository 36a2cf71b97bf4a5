using System;
using System.IO;

namespace EVVIVO.Portability.Contracts
{
    public interface IPageFile
    {
        String Name { get; }
        PageFileType Type { get; }
        Stream FileStream { get; }
    }
}
