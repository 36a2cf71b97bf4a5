/*
 * Stands in for the native barcode worker DLL (Drarivan.BarcodeXpress12.WorkerExports) that the barcode SDK
 * wrapper calls through its WorkerImports; that DLL cannot be had. The engine hands out workspace and barcode
 * handles so that the wrapper's objects can be created, and takes the run-time mode, solution name, solution key
 * and OEM licence key without validating anything. Its licence check refuses: every other call answers with the
 * SDK's licence error, so the wrapper raises its own licence exception.
 */
using System;
using System.Threading;

namespace BarcodeXpressWorker
{
    public static class Engine
    {
        public const int Ok = 0;
        public const int InvalidLicense = 9011;

        private static long lastHandle;

        public static int Open(out IntPtr handle)
        {
            handle = new IntPtr(Interlocked.Increment(ref lastHandle));
            return Ok;
        }

        public static int Close(IntPtr handle)
        {
            return Ok;
        }

        // Takes a setting of an instance as it is; nothing is validated, so no licence ever comes of it.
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
