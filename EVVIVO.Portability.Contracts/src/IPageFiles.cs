using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IPageFiles : IEnumerable<IPageFile>
    {
        IPageFile Add(string path, PageFileType type);
    }
}
