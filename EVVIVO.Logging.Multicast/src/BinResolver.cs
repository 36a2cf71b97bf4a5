using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EVVIVO.Logging.Multicast.Contracts;

namespace BinReflection
{
    /// <summary>
    /// Finds the log providers in the DLLs that a path names (several separated by ';'): each <see cref="LogProvider"/>
    /// type there, created with the log configuration. A DLL that does not exist gives none.
    /// </summary>
    public class BinResolver : ILogProviderResolver
    {
        private readonly ILogConfig _config;
        private readonly string _dllPaths;

        public BinResolver(ILogConfig config, string dllPaths)
        {
            _config = config;
            _dllPaths = dllPaths;
        }

        public IList<ILogProvider> ResolveProviders()
        {
            return (from path in _dllPaths.Split(';').Select(p => p.Trim())
                    where File.Exists(path)
                    from type in Assembly.LoadFrom(path).GetTypes()
                    where typeof(LogProvider).IsAssignableFrom(type) && !type.IsAbstract
                    select (ILogProvider)Activator.CreateInstance(type, _config)).ToList();
        }
    }
}
