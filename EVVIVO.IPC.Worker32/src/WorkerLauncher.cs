/*
 * Records the third argument as the dependency path, installs the resolver, then starts the worker
 * with all arguments.
 */
using System;
using EVVIVO.IPC.WorkerBase;

namespace EVVIVO.IPC.Worker32
{
    class WorkerLauncher
    {
        internal static string DllPath;

        static void Main(string[] args)
        {
            // Set first because the resolver reads it.
            DllPath = args[2];

            AppDomain.CurrentDomain.AssemblyResolve
                += new ResolveEventHandler(AssemblyResolverHelper.AssemblyResolveHandler);

            WorkerBuilder.BuildAndStartWorker(args);
        }
    }
}
