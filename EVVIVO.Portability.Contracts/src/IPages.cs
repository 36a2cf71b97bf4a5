using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IPages : IEnumerable<IPage>
    {
        IPage Add();
    }
}
