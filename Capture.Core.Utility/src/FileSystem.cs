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

        /// <summary>
        /// Copies a file over any file at the destination; false when it could not be copied.
        /// </summary>
        public static bool CopyFileRetry(string source, string destination, int retries = DefaultRetries, int delayMilliseconds = DefaultDelayMilliseconds)
        {
            try
            {
                return Retry(() => { File.Copy(source, destination, true); return true; }, retries, delayMilliseconds);
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static void CreateDirectoryRetry(string path, int retries = DefaultRetries, int delayMilliseconds = DefaultDelayMilliseconds)
        {
            Retry(() => Directory.CreateDirectory(path), retries, delayMilliseconds);
        }

        public static void DeleteDirectoryRetry(string path, bool recursive, int retries = DefaultRetries, int delayMilliseconds = DefaultDelayMilliseconds)
        {
            Retry(() => { Directory.Delete(path, recursive); return true; }, retries, delayMilliseconds);
        }

        public static void DeleteFileRetry(string path, int retries = DefaultRetries, int delayMilliseconds = DefaultDelayMilliseconds)
        {
            Retry(() => { File.Delete(path); return true; }, retries, delayMilliseconds);
        }

        public static void FileWriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Writes the rest of the stream to a new file (or over an existing one).
        /// </summary>
        public static void FileWriteAllBytesRetry(string path, Stream stream, int retries = DefaultRetries, int delayMilliseconds = DefaultDelayMilliseconds)
        {
            using (var file = OpenFileStreamRetry(path, FileMode.Create, FileAccess.Write, retries, delayMilliseconds))
            {
                stream.CopyTo(file);
            }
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
