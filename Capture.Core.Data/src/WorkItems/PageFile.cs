/*
 * Holds one page's file record (identity, owning page, folder, name, extension, size, type and
 * version) and derives its full path from those parts. It can be built empty, from explicit
 * values, or copied from any IPageFile, and creates its Metadata lazily from Id.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Alphaleonis.Win32.Filesystem;

using Capture.Core.Data.Contracts.WorkItems;

#endregion

namespace Capture.Core.Data.WorkItems
{
    [KnownType(typeof(PageFile))]
    public class PageFile : IPageFile
    {
        #region Constructors

        public PageFile()
        {
        }

        public PageFile(Guid id,
            Guid pageId,
            string location,
            string fileName,
            string extension,
            long fileSize,
            PageFileType type,
            int version)
        {
            Id = id;
            PageId = pageId;
            Location = location;
            FileName = fileName;
            Extension = extension;
            FileSize = fileSize;
            Type = type;
            Version = version;
        }

        /// <summary>
        /// Copies the eight values but not Metadata, so the copy builds its own on first read.
        /// </summary>
        public PageFile(IPageFile pageFile)
        {
            Id = pageFile.Id;
            PageId = pageFile.PageId;
            Location = pageFile.Location;
            FileName = pageFile.FileName;
            Extension = pageFile.Extension;
            FileSize = pageFile.FileSize;
            Type = pageFile.Type;
            Version = pageFile.Version;
        }
        #endregion


        #region Implementation of IPageFile 
        private Metadata _metadata;

        public Metadata Metadata
        {
            get
            {
                // Metadata is built from whatever Id holds at first read; changing Id afterwards
                // does not update it.
                if (_metadata == null)
                {
                    _metadata = new Metadata(Id, 0);
                }

                return _metadata;
            }
            set
            {
            }
        }
        public Guid Id { get; set; }

        public Guid PageId { get; set; }

        public string FileName { get; set; }

        public string Extension { get; set; }

        public long FileSize { get; set; }

        public string Location { get; set; }

        public PageFileType Type { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// Extension is appended with no separator, so it must include its dot: "C:\scans", "p1"
        /// and ".tif" give "C:\scans\p1.tif". XmlIgnore keeps this derived value out of XML.
        /// </summary>
        [XmlIgnore]
        public string FullPath => Path.Combine(Location, FileName + Extension);
        #endregion
    }
}
