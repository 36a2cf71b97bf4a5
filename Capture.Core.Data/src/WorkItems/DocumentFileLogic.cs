/*
 * Static operations, exposed through generated PowerShell and C# APIs, for adding, listing,
 * moving, copying and removing the files attached to a document. Add and Copy write the physical
 * file into a folder named after the document id, under a path from
 * CachePathLogic.GetNewDocumentCachePath, and then add the record to the document's Files list.
 * Add, Copy and Remove also append the file's full path to a semicolon-separated list in the
 * document's "System" metadata, through AddFileToList. Move and Get work only on the in-memory
 * Files lists. Add, Move, Copy and Remove call Logic.ThrowIfReadonly on one of the documents they
 * receive.
 */
using System;
using Alphaleonis.Win32.Filesystem;
using System.Collections.Generic;
using System.Linq;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Configuration;
using ApiGenerator.Contracts.GenerationAttributes;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.WorkItems;
using Capture.Core.Data;

namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// Logic for DocumentFile relationship
    /// </summary>
    [GenerateApi(new[] { ApiTarget.PowerShell, ApiTarget.CSharp })]
    public class DocumentFileLogic
    {
        /// <summary>
        /// Helper method to parse the file tracking metadata
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="doc"></param>
        /// <param name="innerKey"></param>
        /// <param name="stringToAdd"></param>
        private static void AddFileToList(ICluster cluster, Api.WorkItems.Document doc, string innerKey, string stringToAdd)
        {
            // An empty payload means nothing is stored under "System" yet, so the list starts from
            // an empty string. Otherwise the stored value under "System" and innerKey is read.
            var dic = DocumentMetadataLogic.Get((Cluster)cluster, doc, "System", innerKey).Payload;

            var listStrings = dic.Count > 0 ? dic["System"][innerKey] : "";
            // Example: a stored "a;b" plus "c" splits into [a, b, c] and is saved as "a;b;c". An
            // empty value splits into [""], becomes ["", "c"], and the blank filter then leaves
            // just "c". Duplicates are kept, and a blank stringToAdd is dropped.
            var splitStrings = listStrings.Split(';').ToList();
            splitStrings.Add(stringToAdd);

            var joinedString = string.Join(";", splitStrings.Where(v => !string.IsNullOrWhiteSpace(v)));

            DocumentMetadataLogic.Set((Cluster)cluster, doc, "System", innerKey, joinedString);
            // This flag is written in the same "System" section after every list update, whichever
            // list was changed.
            DocumentMetadataLogic.Set((Cluster)cluster, doc, "System", "Flush_Version_If_Increment", "true");
        }

        /// <summary>
        /// Add a file to the metadata server and returns a new document file scoped to the document file input
        /// </summary>
        /// <param name="cluster"></param>
        /// <param name="document"></param>
        /// <param name="documentFileType"></param>
        /// <param name="filePath"></param>
        /// <param name="fileStream"></param>
        /// <param name="fileName"></param>
        /// <param name="fileExtension"></param>
        /// <returns></returns>
        [ApiMethod(Verb = "Add", Noun = "DocumentFile")]
        public static ApiReturn<Api.WorkItems.DocumentFile> Add(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Required, Pipeline]
            ApiParameter<Api.WorkItems.Document> document,
            [Required]
            ApiParameter<DocumentFileType> documentFileType,
            [Required, ParamSet("ByPath")]
            ApiParameter<string> filePath = null,
            [Required, ParamSet("ByStream")]
            ApiParameter<System.IO.Stream> fileStream = null,
            [Required, ParamSet("ByStream")]
            ApiParameter<string> fileName = null,
            [ParamSet("ByStream")]
            ApiParameter<string> fileExtension = null)
        {
            var apiReturn = new ApiReturn<Api.WorkItems.DocumentFile>();

            //unscope input
            var cluster_Reference = GenerateApiHelper.GetApiParameterValue(cluster);
            var document_Reference = GenerateApiHelper.GetApiParameterValue(document);
            // If no type is supplied, it defaults to DocumentFileType.None.
            var documentFileType_Reference = GenerateApiHelper.GetApiParameterValue(documentFileType, DocumentFileType.None);
            var filePath_Reference = GenerateApiHelper.GetApiParameterValue(filePath);
            var fileStream_Reference = GenerateApiHelper.GetApiParameterValue(fileStream);
            var fileName_Reference = GenerateApiHelper.GetApiParameterValue(fileName);
            var fileExtension_Reference = GenerateApiHelper.GetApiParameterValue(fileExtension);

            // The read-only check runs before any directory is created or any file is written.
            Logic.ThrowIfReadonly(document_Reference._ReadOnly);

            Api.WorkItems.DocumentFile newDocumentFile = null;

            // The branch depends on which input was given: only a path takes the copy branch, and
            // only a stream takes the write branch below.
            if (fileStream_Reference == null && filePath_Reference != null)
            {
                // The source's FileInfo supplies the name and extension used for the destination
                // and for the new record.
                var file = FileSystem.FileInfoRetry(filePath_Reference);
                var newDocumentFileId = Guid.NewGuid();

                // The destination keeps the source file name inside a document-id folder. For
                // example, "D:\in\scan.tif" for document d becomes "<cache>\d\scan.tif".
                var fileDest = Path.Combine(
                    CachePathLogic.GetNewDocumentCachePath(document_Reference.CachePath),
                    document_Reference.Id.ToString(),
                    file.Name);

                var dir = System.IO.Path.GetDirectoryName(fileDest);
                
                try
                {
                    FileSystem.CreateDirectoryRetry(dir);

                    // A false result from CopyFileRetry is turned into an exception, so the catch
                    // block below cleans up.
                    if (!FileSystem.CopyFileRetry(filePath_Reference, fileDest))
                    {
                        throw new Exception(string.Format("Failed to copy file {0} to {1}", filePath_Reference, fileDest));
                    }

                    // FileName is stored without its extension and Extension keeps its dot, so
                    // FileName plus Extension joins back into the copied file's name.
                    newDocumentFile = new Api.WorkItems.DocumentFile
                    {
                        Id = newDocumentFileId,
                        DocumentId = document_Reference.Id,
                        Extension = file.Extension,
                        FileName = System.IO.Path.GetFileNameWithoutExtension(file.Name),
                        Location = System.IO.Path.GetDirectoryName(fileDest),
                        Type = documentFileType_Reference
                    };

                    document_Reference.Files.Add(newDocumentFile);
                }
                catch
                {
                    // When any step fails, the document-id folder is deleted with all its
                    // contents. The bare throw then rethrows the original exception with its stack
                    // trace intact.
                    if (Directory.Exists(dir))
                    {
                        FileSystem.DeleteDirectoryRetry(dir, true);
                    }

                    throw;
                }        
            }
            else if (fileStream_Reference != null && filePath_Reference == null)
            {
                var newDocumentFileId = Guid.NewGuid();

                // The extension gets a leading dot if it lacks one: "pdf" becomes ".pdf", ".pdf"
                // is left as it is, and null or empty stays unchanged.
                var extension = string.IsNullOrEmpty(fileExtension_Reference) || fileExtension_Reference.StartsWith(".") ? fileExtension_Reference : "." + fileExtension_Reference;
                // The extension is appended only when the name doesn't already end with it,
                // ignoring case. So "report" becomes "report.pdf", while "Report.PDF" stays as it
                // is.
                var fullFileName = string.IsNullOrEmpty(extension) || fileName_Reference.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? fileName_Reference : fileName_Reference + extension;

                /*http://stackoverflow.com/questions/1140332/regex-for-filtering-illegal-characters-for-a-filename*/
                var validFileName = System.IO.Path.GetInvalidFileNameChars().Aggregate(fullFileName, (current, c) => current.Replace(c.ToString(), string.Empty));

                // validFileName is fullFileName with every character from GetInvalidFileNameChars
                // removed, so "a/b:c.pdf" becomes "abc.pdf". That result is placed in the
                // document-id folder.
                var fileDest = Path.Combine(
                    CachePathLogic.GetNewDocumentCachePath(document_Reference.CachePath),
                    document_Reference.Id.ToString(),
                    validFileName);

                FileSystem.CreateDirectoryRetry(System.IO.Path.GetDirectoryName(fileDest));

                // MemoryStream.ToArray returns the whole buffer whatever the stream's Position is.
                // Any other stream is copied from its current position to the end. Either way, the
                // caller's stream is not disposed here.
                if (fileStream_Reference is System.IO.MemoryStream)
                {
                    FileSystem.FileWriteAllBytes(fileDest, ((System.IO.MemoryStream)fileStream_Reference).ToArray());
                }
                else 
                {
                    // File.Create overwrites any existing file with the same name in this folder.
                    using (var outputStream = System.IO.File.Create(fileDest))
                    {
                        fileStream_Reference.CopyTo(outputStream);
                    }    
                }

                // The file is read back so that the record's name and extension match what was
                // actually written after cleanup of the name.
                var file = FileSystem.FileInfoRetry(fileDest);

                newDocumentFile = new Api.WorkItems.DocumentFile
                {
                    Id = newDocumentFileId,
                    DocumentId = document_Reference.Id,
                    Extension = file.Extension,
                    FileName = System.IO.Path.GetFileNameWithoutExtension(file.Name),
                    Location = System.IO.Path.GetDirectoryName(fileDest),
                    Type = documentFileType_Reference
                };

                document_Reference.Files.Add(newDocumentFile);
            }

            // The recorded value is the new file's full path, for example "<cache>\d\scan.tif".
            string innerKey = "DocumentFilesAddedThisVersion";
            AddFileToList(cluster_Reference, document_Reference,
                innerKey,
                System.IO.Path.Combine(newDocumentFile.Location,
                newDocumentFile.FileName + newDocumentFile.Extension));

            //return scoped document file
            apiReturn.Payload = new Api.WorkItems.DocumentFile(newDocumentFile);
            return apiReturn;
        }
        
        [ApiMethod(Verb = "Get", Noun = "DocumentFile")]
        public static ApiReturn<Api.WorkItems.DocumentFile[]> Get(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Required, Pipeline]
            ApiParameter<Api.WorkItems.Document> document, 
            ApiParameter<DocumentFileType?> documentFileType = null)
        {
            // This reads document.Payload directly. If the type parameter or its payload is null,
            // every file passes. Otherwise only files with an equal Type are returned; passing
            // None, for example, returns only the files typed None.
            return new ApiReturn<Api.WorkItems.DocumentFile[]>(
                document.Payload.Files.Where(f =>
                {
                    if (documentFileType != null)
                    {
                        if (documentFileType.Payload != null)
                        {
                            if (f.Type != documentFileType.Payload.Value)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }).ToArray());
        }
        // Moves only the record between the two Files lists. The same instance is moved, with its
        // Location and DocumentId unchanged, so no file on disk moves and no metadata is recorded.
        // Only the source document is checked for read-only.
        [ApiMethod(Verb = "Move", Noun = "DocumentFile")]
        public static ApiReturn<Api.WorkItems.DocumentFile> Move(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Required, Pipeline]
            ApiParameter<Api.WorkItems.Document> documentFrom, 
            [Required]
            ApiParameter<Api.WorkItems.DocumentFile> documentFile,
            [Required]
            ApiParameter<Api.WorkItems.Document> documentTo)
        {
            var apiReturn = new ApiReturn<Api.WorkItems.DocumentFile>();
            //unscope input
            var documentFrom_Reference = GenerateApiHelper.GetApiParameterValue(documentFrom);
            var documentFile_Reference = GenerateApiHelper.GetApiParameterValue(documentFile);
            var documentTo_Reference = GenerateApiHelper.GetApiParameterValue(documentTo);

            Logic.ThrowIfReadonly(documentFrom_Reference._ReadOnly);

            // The record is added to the target first and then removed from the source; Remove
            // depends on how the Files list matches the item.
            documentTo_Reference.Files.Add(documentFile_Reference);
            documentFrom_Reference.Files.Remove(documentFile_Reference);

            apiReturn.Payload = documentFile_Reference;

            return apiReturn;
        }
        [ApiMethod(Verb = "Copy", Noun = "DocumentFile")]
        public static ApiReturn<Api.WorkItems.Document> Copy(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Required, Pipeline]
            ApiParameter<Api.WorkItems.Document> documentTo,
            ApiParameter<Api.WorkItems.DocumentFile> documentFile,
            ApiParameter<Guid?> specifiedId = null,
            ApiParameter<int?> index = null
            )
        {
            var apiReturn = new ApiReturn<Api.WorkItems.Document>();

            //unscope input
            var cluster_Reference = GenerateApiHelper.GetApiParameterValue(cluster);
            var documentTo_Reference = GenerateApiHelper.GetApiParameterValue(documentTo);
            var documentFile_Reference = GenerateApiHelper.GetApiParameterValue(documentFile);
            var specifiedId_Reference = GenerateApiHelper.GetApiParameterValue(specifiedId, default(Guid?));
            var index_Reference = GenerateApiHelper.GetApiParameterValue(index);

            Logic.ThrowIfReadonly(documentTo_Reference._ReadOnly);

            Api.WorkItems.DocumentFile newDocumentFile = null;
            // With specifiedId, the copy gets that Id. Without it, the copy keeps the same Id as
            // the source file.
            if (specifiedId_Reference.HasValue)
            {
                newDocumentFile = new Api.WorkItems.DocumentFile(documentFile_Reference);
                newDocumentFile.Id = specifiedId_Reference.Value;
            }
            else
            {
                newDocumentFile = new Api.WorkItems.DocumentFile(documentFile_Reference);
            }

            // The path is built only to get its directory: <cache>\<target document id>. The name
            // and extension stay as in the source.
            var newDestLocation =
                            System.IO.Path.Combine(
                                CachePathLogic.GetNewDocumentCachePath(documentTo_Reference.CachePath),
                                documentTo_Reference.Id.ToString(),
                                documentFile_Reference.FileName + documentFile_Reference.Extension);

            newDocumentFile.Location = System.IO.Path.GetDirectoryName(newDestLocation);

            try
            {

                FileSystem.CreateDirectoryRetry(System.IO.Path.GetDirectoryName(newDocumentFile.FullPath()));

                // A failed copy, either false or thrown, is logged on the cluster and returned as
                // an error in apiReturn. In that case no metadata is written and the target's
                // Files list is left as it was.
                if (!FileSystem.CopyFileRetry(documentFile_Reference.FullPath(), newDocumentFile.FullPath()))
                {
                    throw new Exception(string.Format("Failed to copy file {0} to {1}", documentFile_Reference.FullPath(), newDocumentFile.FullPath()));
                }
            }
            catch (Exception exc)
            {
                ((Cluster)cluster_Reference).LogException(exc);
                apiReturn.AddError(exc);
                return apiReturn;
            }

            string innerKey = "DocumentFilesAddedThisVersion";
            AddFileToList(cluster_Reference, documentTo_Reference,
                innerKey,
                System.IO.Path.Combine(newDocumentFile.Location,
                newDocumentFile.FileName + newDocumentFile.Extension));

            // An index of 0 or more inserts at that position; for example, 0 puts the copy first.
            // A null index or -1 appends it at the end.
            if (index_Reference != null && index_Reference.Value > -1)
            {
                documentTo_Reference.Files.Insert(index_Reference.Value, newDocumentFile);    
            }
            else 
            {
                documentTo_Reference.Files.Add(newDocumentFile);
            }
            
            // The payload is the updated target document, not the new file record.
            apiReturn.Payload = documentTo_Reference;

            return apiReturn;
        }
        // Records the file's full path under DocumentFilesRemovedThisVersion, then drops the
        // matching record from Files. The file on disk is not deleted.
        [ApiMethod(Verb = "Remove", Noun = "DocumentFile")]
        public static ApiReturn Remove(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Required, Pipeline]
            ApiParameter<Api.WorkItems.Document> document, 
            [Required]
            ApiParameter<Api.WorkItems.DocumentFile> documentFile)
        {
            var apiReturn = new ApiReturn();

            //unscope input
            var document_Reference = GenerateApiHelper.GetApiParameterValue(document);
            var documentFile_Reference = GenerateApiHelper.GetApiParameterValue(documentFile);

            Logic.ThrowIfReadonly(document_Reference._ReadOnly);

            string innerKey = "DocumentFilesRemovedThisVersion";
            // The path is recorded before the record is removed, and is built from the Location,
            // FileName and Extension that the caller passed in.
            AddFileToList(cluster.Payload, document_Reference,
                innerKey,
                System.IO.Path.Combine(documentFile_Reference.Location,
                documentFile_Reference.FileName + documentFile_Reference.Extension));

            // Matching is by Id, so the caller's record need not be the same instance as the one
            // held in Files.
            document_Reference.Files.Remove(document_Reference.Files.FirstOrDefault(d => d.Id == documentFile_Reference.Id));

            return apiReturn;
        }    
    }
}
