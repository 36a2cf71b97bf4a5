namespace Capture.Core.Data.Api.WorkItems
{
    /// <summary>
    /// The document file represents a stored file (original extractions, not rendition)
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1633:FileMustHaveHeader", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1621:PropertySummaryDocumentationMustMatchAccessors", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertyDocumentationMustMatchAccessors", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed")]
    [System.Serializable]
    public class DocumentFile
    {
        /// <summary>
        /// Gets or sets gUID of the document file
        /// </summary>
        public System.Guid Id { get; internal set; }

        /// <summary>
        /// Gets or sets document gUID in which the document file belongs
        /// </summary>
        public System.Guid DocumentId { get; internal set; }

        /// <summary>
        /// Gets or sets full file path of the document file
        /// </summary>
        public string Location { get; internal set; }

        /// <summary>
        /// Gets or sets file name of the document file
        /// </summary>
        public string FileName { get; internal set; }

        /// <summary>
        /// Gets or sets extension of the document file
        /// </summary>
        public string Extension { get; internal set; }

        /// <summary>
        /// Gets or sets file type of the document file
        /// </summary>
        public Core.Data.Contracts.WorkItems.DocumentFileType Type { get; internal set; }

        /// <summary>
        /// Returns the full file path which includes file name and file path
        /// </summary>
        /// <returns>A file path of the document file</returns>
        public string FullPath() 
        { 
            return Alphaleonis.Win32.Filesystem.Path.Combine(new string[] { Location, FileName + Extension }); 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFile"/> class
        /// </summary>
        public DocumentFile() 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFile"/> class
        /// </summary>
        /// <param name="id">Document file identifier</param>
        /// <param name="documentId">Document identifier</param>
        /// <param name="location">Document file location</param>
        /// <param name="fileName">Document file name</param>
        /// <param name="extension">Document file extensions</param>
        /// <param name="type">Document file type</param>
        public DocumentFile(System.Guid id, System.Guid documentId, string location, string fileName, string extension, Core.Data.Contracts.WorkItems.DocumentFileType type)
        {
            Id = id;
            DocumentId = documentId;
            Location = location;
            FileName = fileName;
            Extension = extension;
            Type = type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFile"/> class
        /// </summary>
        /// <remarks>
        /// This constructor creates a copy of another public document file
        /// </remarks>
        internal DocumentFile(DocumentFile file)
        {
            Id = file.Id;
            DocumentId = file.DocumentId;
            Location = file.Location;
            FileName = file.FileName;
            Extension = file.Extension;
            Type = file.Type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFile"/> class
        /// </summary>
        /// <remarks>
        /// This constructor is a simple method to convert an internal equivalent into its public counterpart
        /// </remarks>
        internal DocumentFile(Core.Data.Contracts.WorkItems.IDocumentFile file)
        {
            Id = file.Id;
            DocumentId = file.DocumentId;
            Location = file.Location;
            FileName = file.FileName;
            Extension = file.Extension;
            Type = file.Type;
        }

        /// <summary>
        /// Replaces an existing document file with new data
        /// </summary>
        /// <param name="file">The document file with updated data</param>
        /// <param name="oldFile">The document file to be replaced</param>
        internal static void Replace(Core.Data.Contracts.WorkItems.IDocumentFile file, DocumentFile oldFile)
        {
            oldFile.Id = file.Id;
            oldFile.DocumentId = file.DocumentId;
            oldFile.Location = file.Location;
            oldFile.FileName = file.FileName;
            oldFile.Extension = file.Extension;
            oldFile.Type = file.Type;
        }

        /// <summary>
        /// Converts a DocumentFile object into an IDocumentFile object
        /// </summary>
        /// <param name="cluster"> server environment config.</param>
        /// <param name="apiFile">DocumentFile object to convert</param>
        /// <returns>A IDocumentFile object</returns>
        internal static Core.Data.Contracts.WorkItems.IDocumentFile ConvertToIDocumentFile(Data.Contracts.Configuration.ICluster cluster, DocumentFile apiFile)
        {
            return new Data.WorkItems.DocumentFile()
            {
                Id = apiFile.Id,
                DocumentId = apiFile.DocumentId,
                Location = apiFile.Location,
                FileName = apiFile.FileName,
                Extension = apiFile.Extension,
                Type = apiFile.Type
            };
        }
    }
}
