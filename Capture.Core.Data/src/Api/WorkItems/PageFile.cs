/*
 * Holds a serializable, API-facing copy of a page file record: identity, location, size, type,
 * version and per-file metadata. It converts that record to and from the data layer's IPageFile.
 * Copies arrive through the IPageFile constructor or through Replace, which overwrites an existing
 * instance in place. Another PageFile can be cloned with the copy constructor, and
 * ConvertToIPageFile builds the data-layer object back. Every path copies each inner metadata
 * dictionary, so source and copy never share them. FullPath joins Location, FileName and Extension
 * into one path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.Api.WorkItems
{
    [Serializable]
    public class PageFile
    {
        public Guid Id { get; internal set; }
        public Guid PageId { get; internal set; }
        public string FileName { get; internal set; }
        public string Extension { get; internal set; }
        public Int64 FileSize { get; internal set; }
        public string Location { get; set; }
        public PageFileType Type { get; internal set; }
        public Int32 Version { get; internal set; }

        /// <summary>
        /// Rebuilt on each read as a case-insensitive outer map of read-only views. The views
        /// reflect later changes to the inner dictionaries, and keys that differ only by case would
        /// make Add throw ArgumentException.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> Metadata
        {
            get
            {
                var r = new Dictionary<string, IReadOnlyDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                foreach (var item in _Metadata.Items)
                {
                    r.Add(item.Key, new ReadOnlyDictionary<string, string>(item.Value));
                }

                return new ReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>(r);
            }
        }

        internal Metadata _Metadata = new Metadata();

        public PageFile()
        {
        }

        /// <summary>
        /// Each metadata inner dictionary is copied; a null metadata argument throws when it is
        /// enumerated.
        /// </summary>
        public PageFile(Guid id, Guid pageId, string location, string fileName, string extension, Int64 fileSize, PageFileType type, Int32 version, Dictionary<string, IDictionary<string, string>> metadata)
        {
            this.Id = id;
            this.PageId = pageId;
            this.Location = location;
            this.FileName = fileName;
            this.Extension = extension;
            this.FileSize = fileSize;
            this.Type = type;
            this.Version = version;

            this._Metadata = new Metadata();

            foreach (var item in metadata)
            {
                this._Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value));
            }
        }

        /// <summary>
        /// Reads metadata through the public Metadata view. Casting each ReadOnlyDictionary value
        /// to IDictionary lets the Dictionary copy constructor take it, which produces independent
        /// inner dictionaries.
        /// </summary>
        internal PageFile(PageFile pageFile)
        {
            this.Id = pageFile.Id;
            this.PageId = pageFile.PageId;
            this.Location = pageFile.Location;
            this.FileName = pageFile.FileName;
            this.Extension = pageFile.Extension;
            this.FileSize = pageFile.FileSize;
            this.Type = pageFile.Type;
            this.Version = pageFile.Version;

            this._Metadata = new Metadata();

            foreach (var item in pageFile.Metadata)
            {
                this._Metadata.Items.Add(item.Key, new Dictionary<string, string>((IDictionary<string, string>)item.Value));
            }
        }

        /// <summary>
        /// Throws InvalidCastException when pageFile is not the concrete data-layer PageFile, since
        /// its metadata is read from that type.
        /// </summary>
        internal PageFile(IPageFile pageFile)
        {
            this.Id = pageFile.Id;
            this.PageId = pageFile.PageId;
            this.Location = pageFile.Location;
            this.FileName = pageFile.FileName;
            this.Extension = pageFile.Extension;
            this.FileSize = pageFile.FileSize;
            this.Type = pageFile.Type;
            this.Version = pageFile.Version;

            this._Metadata = new Metadata();

            foreach (var item in ((Capture.Core.Data.WorkItems.PageFile)pageFile).Metadata.Items)
            {
                this._Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value));
            }
        }

        /// <summary>
        /// Overwrites oldPageFile in place, including a fresh Metadata object. References to the
        /// instance see the new values, while Metadata views taken earlier still wrap the old
        /// dictionaries.
        /// </summary>
        internal static void Replace(IPageFile pageFile, PageFile oldPageFile)
        {
            oldPageFile.Id = pageFile.Id;
            oldPageFile.PageId = pageFile.PageId;
            oldPageFile.Location = pageFile.Location;
            oldPageFile.FileName = pageFile.FileName;
            oldPageFile.Extension = pageFile.Extension;
            oldPageFile.FileSize = pageFile.FileSize;
            oldPageFile.Type = pageFile.Type;
            oldPageFile.Version = pageFile.Version;

            oldPageFile._Metadata = new Metadata();

            foreach (var item in ((Capture.Core.Data.WorkItems.PageFile)pageFile).Metadata.Items)
            {
                oldPageFile._Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value));
            }
        }

        internal static IPageFile ConvertToIPageFile(ICluster cluster, PageFile apiPageFile)
        {
            var i = new Capture.Core.Data.WorkItems.PageFile();
            i.Id = apiPageFile.Id;
            i.PageId = apiPageFile.PageId;
            i.Location = apiPageFile.Location;
            i.FileName = apiPageFile.FileName;
            i.Extension = apiPageFile.Extension;
            i.FileSize = apiPageFile.FileSize;
            i.Type = apiPageFile.Type;
            i.Version = apiPageFile.Version;

            // The new metadata is keyed by the file's own Id with WorkItemType.Unknown. Values
            // from the read-only view are cast to IDictionary so they can be copied.
            i.Metadata = new Capture.Core.Data.WorkItems.Metadata(apiPageFile.Id, WorkItemType.Unknown);

            foreach (var item in apiPageFile.Metadata)
            {
                i.Metadata.Items.Add(item.Key, new Dictionary<string, string>((IDictionary<string, string>)item.Value));
            }

            return i;
        }

        /// <summary>
        /// Extension is appended directly to FileName. For example, Location C:\cache, FileName p1
        /// and Extension .tif give C:\cache\p1.tif, while an extension without its dot would give
        /// p1tif.
        /// </summary>
        public string FullPath()
        {
            return Alphaleonis.Win32.Filesystem.Path.Combine(Location, FileName + Extension);
        }
    }
}
