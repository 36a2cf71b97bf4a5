using System.Diagnostics;

namespace EVVIVO.Ocr.Pas.Host
{
    public static class ProcessExtensions
    {
        private static string FindIndexedProcessName(int pid)
        {
            //https://stackoverflow.com/questions/394816/how-to-get-parent-process-in-net-in-managed-way
            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            for (var index = 0; index < processesByName.Length; index++)
            {
                processIndexdName = index == 0 ? processName : processName + "#" + index;
                var processId = new PerformanceCounter("Process", "ID Process", processIndexdName);
                if ((int)processId.NextValue() == pid)
                {
                    return processIndexdName;
                }
            }

            return processIndexdName;
        }

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            return Process.GetProcessById((int)parentId.NextValue());
        }

        public static Process Parent(this Process process)
        {
            try
            {
                return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
            }
            catch
            {
                return null;
            }
        }
    }

}
