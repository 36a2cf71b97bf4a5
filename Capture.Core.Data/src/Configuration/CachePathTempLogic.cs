/*
 * Creates and deletes scratch directories under the temp directory of a CachePath passed in
 * through the pipeline. Get makes a new folder named with a fresh GUID and returns its path.
 * Remove deletes a folder given either as a full path or as a path relative to that temp
 * directory. Before deleting, it uses IsTempSubDirectory to confirm the folder lies below the
 * configured temp directory, and throws otherwise.
 */
using System;
using Alphaleonis.Win32.Filesystem;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Utility;
using ApiGenerator.Contracts.GenerationAttributes;
namespace Capture.Core.Data.Configuration
{
    [GenerateApi(ApiTarget.Powershell, ApiTarget.Web)]
    public class CachePathTempLogic
    {
        [ApiMethod(Verb = "Get", Noun = "CachePathTemp")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<string> Get([SessionInject] ApiParameter<ICluster> cluster, [Pipeline] ApiParameter<Api.Configuration.CachePath> cachePath)
        {
            // A new GUID per call keeps concurrent callers from sharing a folder, e.g.
            // TempDirectory "D:\Cache\Temp" yields "D:\Cache\Temp\<guid>".
            var tempDirectory = Alphaleonis.Win32.Filesystem.Path.Combine(cachePath.Payload.TempDirectory, Guid.NewGuid().ToString());
            // The folder is created before the path is returned, so callers always receive a
            // directory that exists.
            FileSystem.CreateDirectoryRetry(tempDirectory);
            return new ApiReturn<string>(tempDirectory);
        }

        [ApiMethod(Verb = "Remove", Noun = "CachePathTemp")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster, [Pipeline] ApiParameter<Api.Configuration.CachePath> cachePath, ApiParameter<string> fullTempPath = null, ApiParameter<string> relativeTempPath = null)
        {
            var retVal = new ApiReturn();
            // A full path takes precedence: when both are supplied, relativeTempPath is ignored.
            // When neither is supplied, nothing is deleted and an empty ApiReturn comes back.
            if (fullTempPath != null && !String.IsNullOrWhiteSpace(fullTempPath.Payload))
            {
                var tmpDir = new DirectoryInfo(cachePath.Payload.TempDirectory);
                var usrTmpDir = new DirectoryInfo(fullTempPath.Payload);
                //recursive delete will fail if directory doesn't exist
                if (!usrTmpDir.Exists) return retVal;

                // Only strict descendants pass; passing the temp directory itself fails the check
                // and throws, so the root can never be deleted recursively here.
                if (IsTempSubDirectory(tmpDir, usrTmpDir))
                {
                    FileSystem.DeleteDirectoryRetry(fullTempPath.Payload, true);
                }
                else
                {
                    throw new ArgumentException("Supplied temp directory is not a sub directory of configured temp directory");
                }
            }
            else if (relativeTempPath != null && !String.IsNullOrWhiteSpace(relativeTempPath.Payload))
            {
                // The relative path may contain ".." segments, so the combined path can point
                // outside the temp directory; the containment check below catches that after
                // DirectoryInfo resolves it.
                var fullTempDir = Alphaleonis.Win32.Filesystem.Path.Combine(cachePath.Payload.TempDirectory, relativeTempPath.Payload);

                //recursive delete will fail if directory doesn't exist
                if (!Alphaleonis.Win32.Filesystem.Directory.Exists(fullTempDir)) return retVal;

                // Existence is tested before containment, so a missing folder outside the temp
                // directory returns success rather than throwing.
                if (!IsTempSubDirectory(new DirectoryInfo(cachePath.Payload.TempDirectory), new DirectoryInfo(fullTempDir)))
                {
                    throw new ArgumentException("Supplied temp directory is not a sub directory of configured temp directory");
                }

                FileSystem.DeleteDirectoryRetry(fullTempDir, true);
            }

            return retVal;
        }

        /// <summary>
        /// Walks upward from subDirectory's parent, comparing each ancestor with directory; e.g.
        /// directory C:\T and sub C:\T\a\b compares C:\T\a (no), then C:\T (yes). It returns false
        /// once a root with no parent is reached.
        /// </summary>
        private static bool IsTempSubDirectory(DirectoryInfo directory, DirectoryInfo subDirectory)
        {
            while (true)
            {
                if (subDirectory.Parent == null) return false;
                // The comparison ignores case, so paths differing only in letter case count as the
                // same directory.
                if (subDirectory.Parent.FullName.Equals(directory.FullName, StringComparison.OrdinalIgnoreCase)) return true;
                subDirectory = subDirectory.Parent;
            }
        }
    }
}
