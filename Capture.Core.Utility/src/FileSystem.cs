using System;
using System.IO;
using System.Threading;

namespace Capture.Core.Utility
{
    /// <summary>
    /// File system calls that are tried again while another process briefly holds the file.
    /// </summary>
    public static class FileSystem
    {
        private const int DefaultRetries = 5;
        private const int DefaultDelayMilliseconds = 200;

        public static FileInfo FileInfoRetry(string path)
        {
            return Retry(() => new FileInfo(path), DefaultRetries, DefaultDelayMilliseconds);
        }

        public static FileStream OpenFileStreamRetry(string path, FileMode mode, FileAccess access, int retries = DefaultRetries, int delayMilliseconds = DefaultDelayMilliseconds)
        {
            return Retry(() => new FileStream(path, mode, access), retries, delayMilliseconds);
        }

        private static T Retry<T>(Func<T> action, int retries, int delayMilliseconds)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return action();
                }
                catch (IOException) when (attempt < retries)
                {
                    Thread.Sleep(delayMilliseconds);
                }
            }
        }
    }
}
