/*
 * Holds one cache location's settings (root folder, cache name, date-foldering pattern, temp
 * directory and weight) as a ManagementObject keyed by an int, and builds dated sub-paths beneath
 * the root. Each constructor sets the ManagementDB handle first, from a cluster or from a
 * connection string, and then fills the properties from another ICachePath, from an API object or
 * from single values. GetNewDocumentCachePath reads only CacheRoot, DateFoldering and the local
 * clock.
 */
namespace Capture.Core.Data.Configuration
{
    using Capture.Core.Data.Contracts.Access;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.Management;
    using Capture.Core.Data.Access;
    using System;
    using System.Resources;
    using System.Runtime.Serialization;
    using EVVIVO.Logging.Multicast.Contracts.LogCodes;
    using System.IO;

    [DataContract(IsReference = true),
    KnownType(typeof(CachePath)),
    ManagementClass("CachePaths", true)]
    public class CachePath : ManagementObject<int>, ICachePath
    {
        #region Properties

        #region CacheRoot

        [ManagementProperty]
        [DataMember]
        public string CacheRoot { get; set; }

        #endregion CacheRoot

        #region CacheName

        [ManagementProperty]
        [DataMember]
        public string CacheName { get; set; }

        #endregion CacheName

        #region DateFoldering

        [ManagementProperty]
        [DataMember]
        public string DateFoldering { get; set; }

        #endregion DateFoldering

        /// <summary>
        /// Unlike the three properties above, TempDirectory and Weight carry no DataMember, so
        /// DataContract serialization leaves them out.
        /// </summary>
        [ManagementProperty]
        public string TempDirectory { get; set; }

        [ManagementProperty]
        public int Weight { get; set; }

        #endregion Properties

        public CachePath(ICluster cluster)
        {
            ManagementDb = new ManagementDB(cluster);
        }

        /// <summary>
        /// Copies all six values and builds a new ManagementDB from the source's connection string
        /// instead of reusing the source's instance.
        /// </summary>
        public CachePath(ICachePath cachepath)
        {
            ManagementDb = new ManagementDB(cachepath.ManagementDb.ConnectionString);
            CacheRoot = cachepath.CacheRoot;
            CacheName = cachepath.CacheName;
            DateFoldering = cachepath.DateFoldering;
            ID = cachepath.ID;
            Weight = cachepath.Weight;
            TempDirectory = cachepath.TempDirectory;
        }

        public CachePath(ICluster cluster, Capture.Core.Data.Api.Configuration.CachePath cachePathApi)
        {
            ManagementDb = new ManagementDB(cluster);
            CacheRoot = cachePathApi.CacheRoot;
            CacheName = cachePathApi.CacheName;
            DateFoldering = cachePathApi.DateFoldering;
            ID = cachePathApi.Id;
            Weight = cachePathApi.Weight;
            TempDirectory = cachePathApi.TempDirectory;
        }

        /// <summary>
        /// Same as the next constructor but without an id, so ID keeps whatever value the base
        /// class gives it.
        /// </summary>
        public CachePath(ICoreDB coreDb, string rootPath, string dateTimeCode, string cacheName, int weight, string tempDirectory)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            CacheRoot = rootPath;
            DateFoldering = dateTimeCode;
            CacheName = cacheName;
            Weight = weight;
            TempDirectory = tempDirectory;
        }

        public CachePath(ICoreDB coreDb, int id, string rootPath, string dateTimeCode, string cacheName, int weight, string tempDirectory)
        {
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            ID = id;
            CacheRoot = rootPath;
            DateFoldering = dateTimeCode;
            CacheName = cacheName;
            Weight = weight;
            TempDirectory = tempDirectory;
        }
       
        /// <summary>
        /// Each non-empty segment of DateFoldering, split on either slash, is used as a DateTime
        /// format string for the current local time and appended as one folder level. For example,
        /// with CacheRoot C:\Cache and DateFoldering yyyy\MM the result is C:\Cache, then a
        /// four-digit year folder, then a two-digit month folder; a null or empty pattern returns
        /// CacheRoot unchanged.
        /// </summary>
        public string GetNewDocumentCachePath()
        {
            string cacheLocation = CacheRoot;
            DateTime now = DateTime.Now;
            if (!String.IsNullOrEmpty(DateFoldering))
            {
                String[] folders = DateFoldering.Split('\\', '/');
                foreach (string folder in folders)
                {
                    // Skips the empty pieces that doubled, leading or trailing separators produce,
                    // such as in "yyyy//MM/".
                    if (!String.IsNullOrEmpty(folder))
                    {
                        // A one-letter segment such as d is read by DateTime.ToString as a
                        // standard format and not a custom one, and its output may itself contain
                        // separators.
                        cacheLocation = Path.Combine(cacheLocation, now.ToString(folder));
                    }
                }
            }
            return cacheLocation;
        }
    }
}
