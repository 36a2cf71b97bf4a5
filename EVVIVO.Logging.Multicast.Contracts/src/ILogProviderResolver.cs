/*
 * Contract that produces the list of ILogProvider instances to use.
 */
using System.Collections.Generic;

namespace EVVIVO.Logging.Multicast.Contracts
{
    public interface ILogProviderResolver
    {
        IList<ILogProvider> ResolveProviders();
    }
}
