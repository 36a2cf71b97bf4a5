/*
 * Resolves only Newtonsoft.Json and EVVIVO.IPC.WorkerBase, loading each from the directory of
 * WorkerLauncher.DllPath, which must be set before this handler runs.
 */
using System;
using System.IO;
using System.Reflection;

namespace EVVIVO.IPC.Worker32
{
    static class AssemblyResolverHelper
    {
        internal static Assembly AssemblyResolveHandler(
            object sender, ResolveEventArgs args)
        {
            AssemblyName requestedAssembly = new AssemblyName(args.Name);
            string requestedAssemblyName = requestedAssembly.Name;

            if (requestedAssemblyName != "Newtonsoft.Json" &&
                requestedAssemblyName != "EVVIVO.IPC.WorkerBase")
            {
                // Null leaves any other assembly to the runtime's normal failure.
                return null;
            }

            string dllDir = Path.GetDirectoryName(WorkerLauncher.DllPath);
            char separator = Path.DirectorySeparatorChar;

            // A DllPath of C:\w\a.dll gives C:\w\Newtonsoft.Json.dll.
            return Assembly.LoadFrom(
                dllDir + separator + requestedAssemblyName + ".dll");
        }
    }
}
