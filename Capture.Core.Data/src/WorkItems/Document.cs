using System.Collections.Generic;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.WorkItems
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    public class Document : WorkItem, IDocument
    {
        public override WorkItemType WorkItemType
        {
            get
            {
                return WorkItemType.Document;
            }
            set
            {
            }
        }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public IPageCollection Pages { get; set; }

        [DataMember]
        public List<IDocumentFile> Files { get; set; }

        public Document()
        {
            Pages = new PageCollection();
            Files = new List<IDocumentFile>();
        }
    }
}
