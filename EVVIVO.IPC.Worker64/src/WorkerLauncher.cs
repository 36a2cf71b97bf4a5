/*
 * Starts a worker: stores the DLL path from the third argument, makes Newtonsoft.Json and
 * EVVIVO.IPC.WorkerBase load from that DLL's folder, then passes all arguments to the worker
 * builder.
 */
using System;
using System.Reflection;
using System.IO;

namespace EVVIVO.IPC.Worker64
{
    internal class WorkerLauncher
    {
        internal static string DllPath;

        static void Main(string[] args)
        {
            // Needs at least three arguments; set before the handler is hooked because the handler
            // reads it.
            DllPath = args[2];
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolverHelper.AssemblyResolveHandler);
            WorkerBase.WorkerBuilder.BuildAndStartWorker(args);
        }
    }

    internal static class AssemblyResolverHelper
    {
        internal static Assembly AssemblyResolveHandler(object sender, ResolveEventArgs args)
        {
            var assemblyName = new AssemblyName(args.Name);
            var assemblyShortName = assemblyName.Name;
            // Null leaves every other assembly to normal resolution.
            if ((assemblyShortName != "Newtonsoft.Json") && (assemblyShortName != "EVVIVO.IPC.WorkerBase")) return null;

            var directory = Path.GetDirectoryName(WorkerLauncher.DllPath);
            // A DllPath of C:\w\x.dll loads C:\w\Newtonsoft.Json.dll.
            return Assembly.LoadFrom(directory + Path.DirectorySeparatorChar + assemblyShortName + ".dll");
        }
    }
}
