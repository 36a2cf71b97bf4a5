using System;
using System.Collections.Generic;

namespace EVVIVO.Portability.Contracts
{
    public interface IPage
    {
        IDictionary<String, IDictionary<String, String>> Metadata { get; }
        IPageFiles Files { get; }
    }
}
