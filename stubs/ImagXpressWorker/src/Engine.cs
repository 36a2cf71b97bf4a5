/*
 * Stands in for the native imaging worker DLL (Drarivan.ImagXpress13.Common) that the imaging SDK
 * wrapper calls through its WorkerImports; that DLL cannot be had. The engine counts the wrapper's
 * loads of it, hands out workspace handles so that the wrapper's workspace can be created, and takes
 * the solution name, solution key and OEM licence key without validating anything. Its licence check
 * refuses: every other call answers with the SDK's licence error, so the wrapper raises its own
 * licence exception.
 */
using System;
using System.Threading;

namespace ImagXpressWorker
{
    public static class Engine
    {
        public const int Ok = 0;
        public const int InvalidLicense = 1022;

        private static int loads;
        private static long lastHandle;

        public static void Load()
        {
            Interlocked.Increment(ref loads);
        }

        public static void Unload()
        {
            if (Interlocked.Decrement(ref loads) < 0)
                Interlocked.Exchange(ref loads, 0);
        }

        public static bool IsLoaded
        {
            get { return Volatile.Read(ref loads) > 0; }
        }

        public static int Open(out IntPtr handle)
        {
            handle = new IntPtr(Interlocked.Increment(ref lastHandle));
            return Ok;
        }

        public static int Close(IntPtr handle)
        {
            return Ok;
        }

        // Takes a setting as it is; nothing is validated, so no licence ever comes of it.
        public static int Accept()
        {
            return Ok;
        }

        // The licence check: no licence data is ever valid here.
        public static int CheckLicense()
        {
            return InvalidLicense;
        }
    }
}
