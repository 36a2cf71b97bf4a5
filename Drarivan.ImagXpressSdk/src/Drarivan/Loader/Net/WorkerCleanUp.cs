/*
 * Keeps the handle and on-disk path of a natively loaded worker library, and at process exit frees
 * that library and deletes its extracted file. Initialize records both values and subscribes
 * ProcessExitHandler to the AppDomain ProcessExit event. WorkerLoaded reports whether a handle is
 * held. The handler first runs a garbage collection and waits for finalizers, then asks the
 * library through WorkerCanDestroy whether it may be freed, and deletes the file only once the
 * handle has been cleared.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.IO;

namespace Drarivan.Loader.Net
{
    class WorkerCleanUp
    {
        public static IntPtr hWorkerLib = IntPtr.Zero;
        public static String strFilePath;

        private static EventHandler eventH = new EventHandler(ProcessExitHandler);

        [DllImport("kernel32", SetLastError=true)]
        private static extern bool FreeLibrary(IntPtr hModule);
		
        [DllImport("Drarivan.ImagXpress13.Common.13.0.4.16.ssm")]
        internal static extern bool WorkerCanDestroy();
		
        public static bool WorkerLoaded()
        {
            return (hWorkerLib != IntPtr.Zero);
        }
		
        public static void ProcessExitHandler(object sender, EventArgs e)
        {

            // Pending finalizers, which may still call into the library, are drained before the
            // module is unloaded.
            GC.Collect();
            GC.WaitForPendingFinalizers();
			
            if (hWorkerLib != IntPtr.Zero)
            {
                bool bCanDestroy = false;
                bCanDestroy = WorkerCanDestroy();
                if (bCanDestroy)
                {
                    bool result = false;
                    // FreeLibrary is repeated while it reports success, so every outstanding load
                    // count on the module is released before the handle is zeroed.
                    do
                    {
                        result = FreeLibrary(hWorkerLib);
                    }
					while (result);
                   
                    hWorkerLib = IntPtr.Zero;
                }
            }
			
            try
            {
                // Deletion is attempted only when the library was actually freed; if
                // WorkerCanDestroy returned false the handle stays non-zero and the file is left
                // in place.
                if (
                    strFilePath != null &&
                    hWorkerLib == IntPtr.Zero &&
                    strFilePath.Length > 0
                )
                {
                    File.Delete(strFilePath);
                }
            }
            catch (IOException) { }  //expected, don't worry
            catch (System.UnauthorizedAccessException) { }  //expected, don't worry

        }

        public static void Initialize(String FilePath, IntPtr WorkerLib)
        {
            strFilePath = FilePath;
            hWorkerLib = WorkerLib;
            try
            {
                // A failed subscription is swallowed, in which case nothing is freed or deleted at
                // exit.
                AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExitHandler);
            }
            catch {}
        }
    }
}
