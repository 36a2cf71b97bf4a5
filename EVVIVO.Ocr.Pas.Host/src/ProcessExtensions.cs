/*
 * Finds worker processes by executable name and looks up a process's parent. On Linux both use
 * /proc: the parent comes from /proc/<pid>/stat and the executable from /proc/<pid>/cmdline.
 * Elsewhere processes are matched by name, and the parent is read from the "Process" performance
 * counters, whose instances are named processName, processName#1, processName#2 and so on.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EVVIVO.Ocr.Pas.Host
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Tries one counter instance per process sharing this name and returns the instance whose
        /// "ID Process" equals pid, or null if none matches. For example, three "Worker" processes
        /// lead to checks of Worker, Worker#1 and Worker#2. The process array is disposed at once
        /// and kept only for its length.
        /// </summary>
        private static string FindIndexedProcessName(int pid)
        {
            //https://stackoverflow.com/questions/394816/how-to-get-parent-process-in-net-in-managed-way
            string processName;
            using (var process = Process.GetProcessById(pid))
                processName = process.ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            foreach (var processByName in processesByName) processByName.Dispose();
            string processIndexedName = null;

            for (var index = 0; index < processesByName.Length; index++)
            {
                processIndexedName = index == 0 ? processName : processName + "#" + index;
                using (var processId = new PerformanceCounter("Process", "ID Process", processIndexedName))
                {
                    if ((int)processId.NextValue() == pid)
                    {
                        return processIndexedName;
                    }
                }
            }

            return null;
        }

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            // "Creating Process ID" holds the parent's pid for that instance.
            using (var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName))
            {
                return Process.GetProcessById((int)parentId.NextValue());
            }
        }

        /// <summary>
        /// Any failure on either path gives null. The caller owns the returned Process and should
        /// dispose it.
        /// </summary>
        public static Process Parent(this Process process)
        {
            try
            {
                var stat = "/proc/" + process.Id + "/stat"; // Linux, where Mono has no such counters: "pid (name) state ppid ..."
                // Splitting at the last ')' skips a process name that contains spaces or
                // parentheses: for "42 (mono-sgen) S 17 ...", the rest " S 17 ..." splits into "",
                // "S", "17", so index 2 yields parent 17.
                if (File.Exists(stat))
                    return Process.GetProcessById(int.Parse(File.ReadAllText(stat).Split(')').Last().Split(' ')[2]));
                return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Processes of the exe with that name. Mono runs a managed exe as "mono-sgen name.exe", so on Linux they are found by their command line.
        /// </summary>
        public static Process[] GetProcessesByExeName(string name)
        {
            if (!Directory.Exists("/proc"))
                return Process.GetProcessesByName(name);
            return Process.GetProcesses().Where(p =>
            {
                try
                {
                    // cmdline arguments are NUL-separated, and an argument matches when its file
                    // name equals name + ".exe", whatever directory it is in. Other exceptions
                    // propagate.
                    return File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0').Any(arg => Path.GetFileName(arg) == name + ".exe");
                }
                catch (IOException)
                {
                    return false; // ended meanwhile
                }
            }).ToArray();
        }
    }

}
