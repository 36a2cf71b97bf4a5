// Stands in for AlphaFS (Alphaleonis.Win32.Filesystem), whose file system calls go to the Win32 API that Mono on Linux
// lacks: only the members that 005 calls, each handing on to System.IO.
using System;
using System.Linq;

namespace Alphaleonis.Win32.Filesystem
{
    public static class Path
    {
        public static string Combine(params string[] paths)
        {
            return System.IO.Path.Combine(paths);
        }

        public static string GetDirectoryName(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        public static string GetFileNameWithoutExtension(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public static char[] GetInvalidFileNameChars()
        {
            return System.IO.Path.GetInvalidFileNameChars();
        }
    }

    public static class Directory
    {
        public static bool Exists(string path)
        {
            return System.IO.Directory.Exists(path);
        }
    }

    [Flags]
    public enum DirectoryEnumerationOptions
    {
        Folders = 1,
        Files = 2,
        FilesAndFolders = Folders | Files
    }

    public class FileInfo
    {
        private readonly System.IO.FileInfo _file;

        public FileInfo(string fileName)
        {
            _file = new System.IO.FileInfo(fileName);
        }

        public bool Exists { get { return _file.Exists; } }
        public string FullName { get { return _file.FullName; } }
        public DirectoryInfo Directory { get { return new DirectoryInfo(_file.DirectoryName); } }

        public System.IO.FileStream OpenRead()
        {
            return _file.OpenRead();
        }
    }

    public class DirectoryInfo
    {
        private readonly System.IO.DirectoryInfo _directory;

        public DirectoryInfo(string path)
        {
            _directory = new System.IO.DirectoryInfo(path);
        }

        public bool Exists { get { return _directory.Exists; } }
        public string FullName { get { return _directory.FullName; } }
        public DirectoryInfo Parent { get { return _directory.Parent == null ? null : new DirectoryInfo(_directory.Parent.FullName); } }

        public FileInfo[] GetFiles(string searchPattern = "*")
        {
            return _directory.GetFiles(searchPattern).Select(f => new FileInfo(f.FullName)).ToArray();
        }

        /// <summary>
        /// The number of files, folders or both (as the options say) directly in this folder.
        /// </summary>
        public long CountFileSystemObjects(DirectoryEnumerationOptions options)
        {
            long count = 0;
            if (options.HasFlag(DirectoryEnumerationOptions.Files))
                count += _directory.EnumerateFiles().LongCount();
            if (options.HasFlag(DirectoryEnumerationOptions.Folders))
                count += _directory.EnumerateDirectories().LongCount();
            return count;
        }
    }
}
