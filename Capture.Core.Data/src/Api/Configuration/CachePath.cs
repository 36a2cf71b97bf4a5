/*
 * Carries a cache location's root, name, date foldering value, temp directory, id and weight.
 * Instances are built by copying another CachePath or from an ICachePath, and Replace overwrites
 * an existing instance in place from an ICachePath. The interface's ID maps to Id; all other names
 * match.
 */
using Capture.Core.Data.Contracts.Configuration;
using System;
using CachePathDto = Capture.Core.Data.Configuration.CachePath;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class CachePath
    {
        public string CacheRoot { get; set; }
        public string CacheName { get; set; }
        public string DateFoldering { get; set; }
        public string TempDirectory { get; set; }
        public int Id { get; set; }
        public int Weight { get; set; }

        public CachePath() { }
        /// <summary>
        /// Copies every property, so the new instance can be edited independently of cachepath.
        /// </summary>
        internal CachePath(CachePath cachepath)
        {
            CacheRoot = cachepath.CacheRoot;
            CacheName = cachepath.CacheName;
            DateFoldering = cachepath.DateFoldering;
            Id = cachepath.Id;
            Weight = cachepath.Weight;
            TempDirectory = cachepath.TempDirectory;
        }


        internal CachePath(ICachePath cachepath)
        {
            CacheRoot = cachepath.CacheRoot;
            CacheName = cachepath.CacheName;
            DateFoldering = cachepath.DateFoldering;
            Id = cachepath.ID;
            Weight = cachepath.Weight;
            TempDirectory = cachepath.TempDirectory;
        }

        /// <summary>
        /// Updates oldCachePath in place, so references already held elsewhere pick up the new
        /// values; nothing is returned.
        /// </summary>
        internal static void Replace(ICachePath cachepath, CachePath oldCachePath)
        {

            oldCachePath.CacheRoot = cachepath.CacheRoot;
            oldCachePath.CacheName = cachepath.CacheName;
            oldCachePath.DateFoldering = cachepath.DateFoldering;
            oldCachePath.Id = cachepath.ID;
            oldCachePath.Weight = cachepath.Weight;
            oldCachePath.TempDirectory = cachepath.TempDirectory;
        }

    }

}
