using System.Collections.Generic;
using System.Linq;

namespace Capture.Core.Data.Api.WorkItems
{
    /// <summary>
    /// API implementation of Capture.Core.Data.WorkItems.Page 
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1633:File must have header.", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed")]
    [System.Serializable]
    public class Page
    {
        internal Metadata _Metadata = new Metadata();
        private string _lockedUserToken = "";
        internal bool _readOnly = true;
        internal Configuration.CacheDatabase _CacheDatabase = new Configuration.CacheDatabase();
        internal Configuration.CachePath _CachePath = new Configuration.CachePath();

        private List<Api.WorkItems.PageFile> _pageFiles = new List<Api.WorkItems.PageFile>();

        /// <summary>
        /// Gets or sets index
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Gets or sets status
        /// </summary>
        public Core.Data.Contracts.WorkItems.ItemStatus Status { get; internal set; }

        /// <summary>
        /// Gets or sets id
        /// </summary>
        public System.Guid Id { get; internal set; }

        /// <summary>
        /// Gets or sets parent batch id
        /// </summary>
        public System.Guid ParentBatchId { get; internal set; }

        /// <summary>
        /// Gets or sets parent document id
        /// </summary>
        public System.Guid ParentDocumentId { get; internal set; }

        /// <summary>
        /// Gets or sets page version
        /// </summary>
        public int Version { get; internal set; }

        /// <summary>
        /// Gets or sets list of page files
        /// </summary>
        public System.Collections.Generic.List<Api.WorkItems.PageFile> PageFiles
        {
            get
            {
                return _pageFiles;
            }

            internal set
            {
                _pageFiles = value;
            }
        }

        /// <summary>
        /// Gets or sets cache database
        /// </summary>
        public Core.Data.Api.Configuration.CacheDatabase CacheDatabase
        {
            get
            {
                return _CacheDatabase;
            }

            internal set
            {
                _CacheDatabase = new Configuration.CacheDatabase(value);
            }
        }

        /// <summary>
        /// Gets or sets cache path
        /// </summary>
        public Core.Data.Api.Configuration.CachePath CachePath
        {
            get
            {
                return _CachePath;
            }

            internal set
            {
                _CachePath = new Core.Data.Api.Configuration.CachePath(value);
            }
        }

        /// <summary>
        /// Gets metadata
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> Metadata
        {
            get
            {
                Dictionary<string, IReadOnlyDictionary<string, string>> metadataItems = new Dictionary<string, IReadOnlyDictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase);
                foreach (var metadataItem in _Metadata.Items)
                {
                    metadataItems.Add(metadataItem.Key, new System.Collections.ObjectModel.ReadOnlyDictionary<string, string>(metadataItem.Value));
                }

                return new System.Collections.ObjectModel.ReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>(metadataItems);
            }
        }

        /// <summary>
        /// Gets or sets location
        /// </summary>
        public string Location { get; internal set; }

        /// <summary>
        /// Gets or sets unmodified file name;
        /// </summary>
        public string OriginFileName { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Page"/> class.
        /// </summary>
        public Page()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Page"/> class from another
        /// </summary>
        /// <param name="page">Another page</param>
        public Page(Page page)
        {
            _lockedUserToken = page._lockedUserToken;
            _readOnly = page._readOnly;
            Index = page.Index;
            Status = page.Status;
            Id = page.Id;
            ParentBatchId = page.ParentBatchId;
            ParentDocumentId = page.ParentDocumentId;

            _Metadata = new Metadata();
            foreach (var metadataItem in page.Metadata)
            {
                _Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>((IDictionary<string, string>)metadataItem.Value));
            }

            _CacheDatabase = page._CacheDatabase;
            _CachePath = page._CachePath;
            Location = page.Location;
            OriginFileName = page.OriginFileName;
            Version = page.Version;
            _pageFiles = new List<Api.WorkItems.PageFile>();
            foreach (Api.WorkItems.PageFile pageFile in page._pageFiles)
            {
                _pageFiles.Add(new Api.WorkItems.PageFile(pageFile));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Page"/> class.
        /// </summary>
        /// <param name="lockedUserToken">Locked user system token</param>
        /// <param name="locked">Locked indicator, can be changed</param>
        /// <param name="index">Page index</param>
        /// <param name="status">Page status</param>
        /// <param name="id">Page ID</param>
        /// <param name="parentBatchId">Parent batch ID</param>
        /// <param name="parentDocumentId">Parent document ID</param>
        /// <param name="metadata">Page metadata</param>
        /// <param name="cacheDatabase">Page database cache config</param>
        /// <param name="cachePath">Page path cache config</param>
        /// <param name="location">Page path</param>
        /// <param name="version">Page version</param>
        /// <param name="pageFiles">Page files</param>
        public Page(string lockedUserToken, bool locked, int index, Core.Data.Contracts.WorkItems.ItemStatus status, System.Guid id, System.Guid parentBatchId, System.Guid parentDocumentId, Dictionary<string, IDictionary<string, string>> metadata, Configuration.CacheDatabase cacheDatabase, Configuration.CachePath cachePath, string location, int version, List<Api.WorkItems.PageFile> pageFiles)
        {
            _lockedUserToken = lockedUserToken;
            _readOnly = locked;
            Index = index;
            Status = status;
            Id = id;
            ParentBatchId = parentBatchId;
            ParentDocumentId = parentDocumentId;
            _Metadata = new Metadata();

            foreach (var metadataItem in metadata)
            {
                _Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>(metadataItem.Value));
            }

            _CacheDatabase = cacheDatabase;
            _CachePath = cachePath;
            Location = location;
            Version = version;
            _pageFiles = pageFiles;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Page"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is a simple method to convert an internal equivalent into its public counterpart
        /// </remarks>
        /// <param name="page">The internal page instance</param>
        internal Page(Data.Contracts.WorkItems.IPage page)
        {
            ParentBatchId = page.ParentBatchId;
            ParentDocumentId = page.ParentDocumentId;

            Id = ((Data.Contracts.WorkItems.IWorkItem)page).GUID;
            Index = ((Data.Contracts.WorkItems.IWorkItem)page).Index;
            Status = ((Data.Contracts.WorkItems.IWorkItem)page).Status;
            _Metadata = new Metadata();

            foreach (var metadataItem in ((Data.WorkItems.Page)(page)).Metadata.Items)
            {
                _Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>(metadataItem.Value));
            }

            _readOnly = ((Data.Contracts.WorkItems.IWorkItem)page).ReadOnly;

            if (((Data.Contracts.WorkItems.IWorkItem)page).CacheDatabase != null)
            {
                _CacheDatabase = new Configuration.CacheDatabase(((Data.Contracts.WorkItems.IWorkItem)page).CacheDatabase);
            }

            if (((Data.Contracts.WorkItems.IWorkItem)page).CachePath != null)
            {
                _CachePath = new Configuration.CachePath(((Data.Contracts.WorkItems.IWorkItem)page).CachePath);
            }

            Location = page.Location;
            OriginFileName = page.OriginFileName;
            Version = ((Data.Contracts.WorkItems.IWorkItem)page).Version;

            foreach (var pageFile in page.PageFiles)
            {
                PageFiles.Add(new Api.WorkItems.PageFile(pageFile));
            }
        }

        /// <summary>
        /// Converts a page to the internal implementation
        /// </summary>
        /// <param name="cluster">Cluster configuration</param>
        /// <param name="apiPage">Page to convert</param>
        /// <returns>Page</returns>
        internal static Data.Contracts.WorkItems.IPage ConvertToIPage(Data.Contracts.Configuration.ICluster cluster, Page apiPage)
        {
            var internalPage = new Data.WorkItems.Page();
            internalPage.ReadOnly = apiPage._readOnly;
            internalPage.ParentDocumentId = apiPage.ParentDocumentId;
            internalPage.BatchID = apiPage.ParentBatchId;
            internalPage.GUID = apiPage.Id;
            internalPage.Status = apiPage.Status;
            internalPage.Index = apiPage.Index;
            internalPage.CacheDatabase = new Data.Configuration.CacheDatabase(cluster, apiPage.CacheDatabase);
            internalPage.CachePath = new Data.Configuration.CachePath(cluster, apiPage.CachePath);
            internalPage.CoreDb = new Data.Access.CoreDB(cluster.ConnectionString);
            internalPage.ParentBatchId = apiPage.ParentBatchId;
            internalPage.Metadata = new Data.WorkItems.Metadata(apiPage.Id, Data.Contracts.Configuration.WorkItemType.Unknown, null);

            foreach (var metadataItem in apiPage.Metadata)
            {
                internalPage.Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>((IDictionary<string, string>)metadataItem.Value));
            }

            internalPage.Location = apiPage.Location;
            internalPage.OriginFileName = apiPage.OriginFileName;

            internalPage.PageFiles = new List<Data.Contracts.WorkItems.IPageFile>();
            foreach (var pageFile in apiPage.PageFiles)
            {
                internalPage.PageFiles.Add(Api.WorkItems.PageFile.ConvertToIPageFile(cluster, pageFile));
            }

            ((Data.Contracts.WorkItems.IWorkItem)internalPage).Version = apiPage.Version;

            return internalPage;
        }
    }
}
