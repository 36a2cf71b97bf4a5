/*
 * Holds a public, serializable copy of a work-item document and moves it to and from the internal
 * Data.WorkItems.Document form. The constructor taking an IDocument reads the internal object into
 * this type, copying its pages, files, metadata and cache settings. ConvertToIDocument goes the
 * other way and builds a fresh internal document tied to a cluster's configuration. The copy
 * constructor makes a deep copy of another instance. All setters are internal, so code outside the
 * assembly reads state only through the getters, and Metadata hands out read-only views.
 */
using System.Collections.Generic;

namespace Capture.Core.Data.Api.WorkItems
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop", "SA1600:ElementsMustBeDocumented", Justification = "Underlying DataAccess will be refactored to use these properties natively.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1633:FileMustHaveHeader", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1621:PropertySummaryDocumentationMustMatchAccessors", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertyDocumentationMustMatchAccessors", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1400:AccessModifierMustBeDeclared", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Reviewed")]
    [System.Serializable]
    public class Document
    {
        internal bool _MetadataChanges = false;

        // Two-level table keyed by class name and then value key; the default Metadata constructor
        // makes the outer keys case-insensitive.
        internal Metadata _Metadata = new Metadata();
        // Starts as true, so a document built with the parameterless constructor is read-only; it
        // is passed on unchanged to the internal ReadOnly flag on conversion.
        internal bool _ReadOnly = true;
        // Starts as an empty string, so Location on a default instance returns "" rather than
        // null.
        internal string _Location = "";
        // Pages returns this same list without copying it, so pages added here by assembly code
        // show up to anyone already holding Pages.
        internal List<Core.Data.Api.WorkItems.Page> _Pages = new List<Page>();

        // Default instances keep CacheDatabase and CachePath non-null for a default-constructed
        // document; the parameterized constructor may replace them with null.
        internal Configuration.CacheDatabase _CacheDatabase = new Configuration.CacheDatabase();
        internal Configuration.CachePath _CachePath = new Configuration.CachePath();
        // Backs ParentBatchId, which has no setter, so only the constructors assign it.
        internal System.Guid _parentBatchId;

        // Starts as an empty list so the copy and conversion constructors can add files to it
        // directly through Files.
        internal List<DocumentFile> _files = new List<DocumentFile>();

        /// <summary>
        /// Gets or sets the document order in the given batch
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
        /// Gets or sets document version
        /// </summary>
        public int Version { get; internal set; }

        /// <summary>
        /// Gets parent batch id
        /// </summary>
        public System.Guid ParentBatchId
        {
            get
            {
                return _parentBatchId;
            }
        }

        /// <summary>
        /// Gets or sets location
        /// </summary>
        public string Location
        {
            get
            {
                return _Location;
            }

            internal set
            {
                _Location = value;
            }
        }

        /// <summary>
        /// Gets pages
        /// </summary>
        public IReadOnlyList<Core.Data.Api.WorkItems.Page> Pages
        {
            get
            {
                return _Pages;
            }
        }

        /// <summary>
        /// Gets metadata
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> Metadata
        {
            get
            {
                // Built again on every get with case-insensitive outer keys. Each inner table is a
                // ReadOnlyDictionary view over the stored dictionary, not a copy, so later edits
                // to a stored inner table show through an earlier result. For example, with stored
                // key "Fields" mapping to {"name": "x"}, Metadata["fields"]["name"] returns "x".
                Dictionary<string, IReadOnlyDictionary<string, string>> metadataItems = new Dictionary<string, IReadOnlyDictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase);
                foreach (var metadataItem in _Metadata.Items)
                {
                    metadataItems.Add(metadataItem.Key, new System.Collections.ObjectModel.ReadOnlyDictionary<string, string>(metadataItem.Value)); 
                }

                return new System.Collections.ObjectModel.ReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>(metadataItems);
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
                // Stores a new instance built from value rather than the caller's reference.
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
        /// Gets or sets document files
        /// </summary>
        public List<Api.WorkItems.DocumentFile> Files 
        {
            get
            {
                return _files;
            }
            internal set
            {
                // Unlike the cache setters, this keeps the caller's list itself.
                _files = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class
        /// </summary>
        public Document()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class
        /// </summary>
        /// <param name="locked">Locked indicator, can be changed</param>
        /// <param name="index">Document index</param>
        /// <param name="status">Document status</param>
        /// <param name="id">Document id</param>
        /// <param name="parentBatchId">Parent batch id</param>
        /// <param name="location">Document location</param>
        /// <param name="pages">Document pages</param>
        /// <param name="metadata">Document metadata</param>
        /// <param name="cacheDatabase">Document database cache</param>
        /// <param name="cachePath">Document path cache</param>
        /// <param name="version">Document version</param>
        /// <param name="files">Document file list</param>
        public Document(bool locked, int index, Core.Data.Contracts.WorkItems.ItemStatus status, System.Guid id, System.Guid parentBatchId, string location, List<Core.Data.Api.WorkItems.Page> pages, Dictionary<string, IDictionary<string, string>> metadata, Configuration.CacheDatabase cacheDatabase, Configuration.CachePath cachePath, int version, List<Api.WorkItems.DocumentFile> files)
        {
            // Pages, files and the cache objects are kept by reference, while each metadata table
            // is copied. A null metadata argument throws when the loop starts. Two outer keys that
            // differ only in case, such as "Fields" and "fields", make the Add throw, because the
            // new Metadata compares outer keys case-insensitively.
            _ReadOnly = locked;
            Index = index;
            Status = status;
            Id = id;
            _parentBatchId = parentBatchId;
            Location = location;
            _Pages = pages;
            Files = files;
            _Metadata = new Metadata();

            foreach (var metadataItem in metadata)
            {
                // The Dictionary copy constructor uses the default comparer, so inner keys become
                // case-sensitive even if the source table ignored case.
                _Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>(metadataItem.Value));
            }

            _CacheDatabase = cacheDatabase;
            _CachePath = cachePath;
            Version = version;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class
        /// </summary>
        /// <remarks>
        /// This constructor creates a copy of another public document
        /// </remarks>
        internal Document(Document document)
        {
            // Makes a deep copy: pages, files and metadata tables are rebuilt, and the cache
            // objects are rebuilt when present.
            _parentBatchId = document.ParentBatchId;
            Id = document.Id;
            Index = document.Index;
            Status = document.Status;
            Location = document.Location;
            foreach (var page in document.Pages)
            {
                // _Pages already holds an empty list from its field initializer before this body
                // runs, so Add works here.
                _Pages.Add(new Page(page));
            }

            // A source with a null file list leaves this copy with the initialized empty list.
            if (document.Files != null)
            {
                foreach (var file in document.Files)
                {
                    Files.Add(new DocumentFile(file));
                }
            }

            _Metadata = new Metadata();

            foreach (var metadataItem in document._Metadata.Items)
            {
                _Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>(metadataItem.Value));
            }

            // Read from the field directly because the read-only flag has no public accessor.
            _ReadOnly = document._ReadOnly;

            // When the source cache object is null, the copy keeps the default instance from the
            // field initializer, so the copy's value here is never null.
            if (document.CacheDatabase != null)
            {
                _CacheDatabase = new Configuration.CacheDatabase(document.CacheDatabase);
            }
            if (document.CachePath != null)
            {
                _CachePath = new Configuration.CachePath(document.CachePath);
            }

            Version = document.Version;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class
        /// </summary>
        /// <remarks>
        /// This constructor is a simple method to convert an internal equivalent into its public counterpart
        /// </remarks>
        internal Document(Capture.Core.Data.Contracts.WorkItems.IDocument document)
        {
            // Shared work-item members come through the IWorkItem cast. Location and Metadata need
            // the concrete Data.WorkItems.Document, so an IDocument of any other type throws
            // InvalidCastException.
            _parentBatchId = ((Data.Contracts.WorkItems.IWorkItem)document).BatchID;
            Id = ((Data.Contracts.WorkItems.IWorkItem)document).GUID;
            Index = ((Data.Contracts.WorkItems.IWorkItem)document).Index;
            Status = ((Data.Contracts.WorkItems.IWorkItem)document).Status;
            Location = ((Data.WorkItems.Document)document).Location;
            // Each page goes through Page(IPage), which makes the same kind of cast to the
            // concrete internal page.
            foreach (Data.Contracts.WorkItems.IPage page in document.Pages)
            {
                _Pages.Add(new Page(page));
            }

            if (document.Files != null)
            {
                foreach (var file in document.Files)
                {
                    Files.Add(new DocumentFile(file));
                }
            }

            _Metadata = new Metadata();

            // Inner tables are copied, so this object shares no metadata dictionaries with the
            // internal document.
            foreach (var metadataItem in ((Data.WorkItems.Document)document).Metadata.Items)
            {
                _Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>(metadataItem.Value));
            }

            _ReadOnly = ((Data.Contracts.WorkItems.IWorkItem)document).ReadOnly;

            // A null cache object on the source leaves the field-initialized default in place.
            if (((Data.Contracts.WorkItems.IWorkItem)document).CacheDatabase != null)
            {
                _CacheDatabase = new Configuration.CacheDatabase(((Data.Contracts.WorkItems.IWorkItem)document).CacheDatabase);
            }

            if (((Data.Contracts.WorkItems.IWorkItem)document).CachePath != null)
            {
                _CachePath = new Configuration.CachePath(((Data.Contracts.WorkItems.IWorkItem)document).CachePath);
            }

            Version = ((Data.Contracts.WorkItems.IWorkItem)document).Version;
        }

        /// <summary>
        /// Converts a document to the internal representation
        /// </summary>
        /// <param name="cluster">Cluster configuration</param>
        /// <param name="apiDocument">Document to convert</param>
        /// <returns>Document</returns>
        internal static Data.Contracts.WorkItems.IDocument ConvertToIDocument(Data.Contracts.Configuration.ICluster cluster, Document apiDocument)
        {
            // The cluster supplies the connection string for CoreDB and the context for the
            // internal cache objects. Each page conversion also builds its own CoreDB from the
            // same cluster.
            var internalDocument = new Data.WorkItems.Document();
            internalDocument.ReadOnly = apiDocument._ReadOnly;
            internalDocument.GUID = apiDocument.Id;
            internalDocument.BatchID = apiDocument.ParentBatchId;
            internalDocument.CacheDatabase = new Data.Configuration.CacheDatabase(cluster, apiDocument.CacheDatabase);
            internalDocument.CachePath = new Data.Configuration.CachePath(cluster, apiDocument.CachePath);
            internalDocument.CoreDb = new Data.Access.CoreDB(cluster.ConnectionString);
            internalDocument.Location = apiDocument.Location;
            internalDocument.Status = apiDocument.Status;
            internalDocument.Pages = new Data.WorkItems.PageCollection();
            internalDocument.Files = new List<Data.Contracts.WorkItems.IDocumentFile>();
            // The page collection gets the document id before any pages are added.
            internalDocument.Pages.ParentDocumentId = apiDocument.Id;
            foreach (Page apiPage in apiDocument.Pages)
            {
                // Page.ConvertToIPage copies the page's metadata and page files into new internal
                // objects.
                internalDocument.Pages.Add(Page.ConvertToIPage(cluster, apiPage));
            }

            if (apiDocument.Files != null)
            {
                foreach (DocumentFile apiFile in apiDocument.Files)
                {
                    // A null Files list is skipped, leaving the internal document with the empty
                    // list created above.
                    internalDocument.Files.Add(DocumentFile.ConvertToIDocumentFile(cluster, apiFile));
                }
            }

            // The internal metadata is keyed to the document id, with type Unknown and no initial
            // items.
            internalDocument.Metadata = new Data.WorkItems.Metadata(apiDocument.Id, Data.Contracts.Configuration.WorkItemType.Unknown, null);

            foreach (var metadataItem in apiDocument.Metadata)
            {
                // The cast works because each value from Metadata is a ReadOnlyDictionary, which
                // implements IDictionary. Copying into a new Dictionary keeps the internal
                // document from sharing tables with this object.
                internalDocument.Metadata.Items.Add(metadataItem.Key, new Dictionary<string, string>((IDictionary<string, string>)metadataItem.Value));
            }

            internalDocument.ReadOnly = apiDocument._ReadOnly;

            // When the cache object is non-null, this builds the internal wrapper again from the
            // same cluster and value that were already assigned above.
            if (apiDocument.CacheDatabase != null)
            {
                internalDocument.CacheDatabase = new Data.Configuration.CacheDatabase(cluster, apiDocument.CacheDatabase);
            }

            if (apiDocument.CachePath != null)
            {
                internalDocument.CachePath = new Data.Configuration.CachePath(cluster, apiDocument.CachePath);
            }

            // Version is assigned on the next line through the IWorkItem interface, not through a
            // member of the concrete type.
            internalDocument.Index = apiDocument.Index;
            ((Data.Contracts.WorkItems.IWorkItem)internalDocument).Version = apiDocument.Version;

            return internalDocument;
        }
    }
}
