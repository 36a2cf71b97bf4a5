using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.WorkItems
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Page))]
    public class Page : WorkItem, IPage
    {
        public override WorkItemType WorkItemType
        {
            get
            {
                return WorkItemType.Page;
            }
            set
            {
            }
        }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public Guid ParentBatchId { get; set; }

        [DataMember]
        public Guid ParentDocumentId { get; set; }

        [DataMember]
        public string OriginFileName { get; set; }

        [DataMember]
        public IList<IPageFile> PageFiles { get; set; }

        public Page()
        {
            PageFiles = new List<IPageFile>();
        }

        public Page(Page page)
        {
            GUID = page.GUID;
            BatchID = page.BatchID;
            Index = page.Index;
            Status = page.Status;
            Version = page.Version;
            ReadOnly = page.ReadOnly;
            if (page.CoreDb != null)
            {
                CoreDb = page.CoreDb;
            }
            if (page.CacheDatabase != null)
            {
                CacheDatabase = page.CacheDatabase;
            }
            if (page.CachePath != null)
            {
                CachePath = page.CachePath;
            }
            Location = page.Location;
            ParentBatchId = page.ParentBatchId;
            ParentDocumentId = page.ParentDocumentId;
            OriginFileName = page.OriginFileName;
            PageFiles = page.PageFiles.Select(f => (IPageFile)new PageFile(f)).ToList();
            foreach (var item in page.Metadata.Items)
            {
                Metadata.Items.Add(item.Key, new Dictionary<string, string>(item.Value, StringComparer.OrdinalIgnoreCase));
            }
        }
    }
}
