/*
 * Turns a portable batch file into a new work-item batch. It first applies the optional cache
 * settings, then opens the file, creates the batch under the "Entry Process" workflow and copies
 * the batch-level metadata. Next it adds each document with its metadata and files, then each of
 * that document's pages with their metadata and files. It saves and releases the batch before the
 * file is closed. The file-type enums of the portable format are translated by the two mapping
 * methods, and an unrecognised type falls back to a default.
 */
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.Import.Collate;
using Capture.Core.Data.WorkItems;
using EVVIVO.Portability.Batch;
using EVVIVO.Portability.Contracts;
using System;
using System.IO;
using System.Linq;
using System.Text;
using IDocument = EVVIVO.Portability.Contracts.IDocument;
using IDocumentFile = EVVIVO.Portability.Contracts.IDocumentFile;
using IPage = EVVIVO.Portability.Contracts.IPage;
using IPageFile = EVVIVO.Portability.Contracts.IPageFile;

namespace Capture.Core.Data.Import
{
    /// <summary>
    /// Class CS5Batch.
    /// </summary>
    public class CS5Batch
    {
        /// <summary>
        /// Imports the specified cluster.
        /// </summary>
        /// <param name="workItemId">The work item identifier.</param>
        /// <param name="cluster">The cluster.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="specifiedId"></param>
        /// <param name="generateName">if set to <c>true</c> [generate name].</param>
        /// <param name="cacheDatabase">The cache database.</param>
        /// <param name="cachePath">The cache path.</param>
        /// <returns>Batch.</returns>
        /// <exception cref="System.Exception"></exception>
        public static Api.WorkItems.Batch Import(out Guid workItemId, Configuration.Cluster cluster, string filePath, Guid specifiedId, bool generateName = false, Api.Configuration.CacheDatabase cacheDatabase = null, Api.Configuration.CachePath cachePath = null)
        {
            // Both cache arguments are optional. When they are null, BatchLogic.New below receives
            // null for them too.
            if (cacheDatabase != null)
            {
                new Configuration.CacheDatabase(cluster, cacheDatabase);
            }
            if (cachePath != null)
            {
                new Configuration.CachePath(cluster, cachePath);
            }

            Api.WorkItems.Batch batch = null;
            using (PortableBatch cs5Batch = new PortableBatch(filePath))
            {
                string batchName;
                if (generateName)
                {
                    // The generated name is the current precise time in the form
                    // yyyyMMdd-HHmmssfff.
                    batchName = ImportUtility.GenerateBatchName();
                }
                else
                {
                    batchName = cs5Batch.Name;
                }

                // GetWorkflow throws if no workflow matches, in which case no batch is created.
                // The Payload of the result is the batch that every later call builds on.
                batch = WorkItems.BatchLogic.New(cluster, GetWorkflow(cluster, cs5Batch), null, batchName, 15, cacheDatabase, cachePath).Payload;

                // Metadata is nested: each outer key groups a set of key/value pairs. Every inner
                // pair becomes its own Add call with the outer key, so a group holding two pairs
                // produces two calls.
                foreach (var batchFieldKeyValuePair in cs5Batch.Metadata)
                {
                    foreach (var j in batchFieldKeyValuePair.Value)
                    {
                        WorkItems.BatchMetadataLogic.Add(cluster, batch, null, batchFieldKeyValuePair.Key, j.Key, j.Value);
                    }
                }
                // Calls made before this line saw the Id assigned by New. The document additions,
                // Save and Release all see specifiedId.
                batch.Id = specifiedId;
                foreach (IDocument document in cs5Batch.Documents)
                {
                    // The document is created with every optional argument null, and its Payload
                    // is the parent for the metadata, files and pages that follow.
                    var d = WorkItems.DocumentLogic.Add(cluster, batch, null, null, null, null, null, null);

                    foreach (var metaDataKeyValuePair in document.Metadata)
                    {
                        foreach (var j in metaDataKeyValuePair.Value)
                        {
                            WorkItems.DocumentMetadataLogic.Add(cluster, d.Payload, metaDataKeyValuePair.Key, j.Key, j.Value);
                        }
                    }

                    foreach (IDocumentFile file in document.Files)
                    {
                        var fileExtension = file.Name.Substring((file.Name.LastIndexOf('.') + 1), (file.Name.Length - file.Name.LastIndexOf('.') - 1));
                        // The portable file type is translated by GetDocFileTypeMap, so any type
                        // other than Annotation is stored as OCR.
                        WorkItems.DocumentFileLogic.Add(cluster, d.Payload, GetDocFileTypeMap(file.Type), null, file.FileStream, file.Name, null);
                    }

                    foreach (IPage page in document.Pages)
                    {
                        var p = WorkItems.PageLogic.Add(cluster, d.Payload, null, null).Payload;

                        foreach (var metaDataKeyValuePair in page.Metadata)
                        {
                            foreach (var j in metaDataKeyValuePair.Value)
                            {
                                WorkItems.PageMetadataLogic.Add(cluster, p, metaDataKeyValuePair.Key, j.Key, j.Value);
                            }
                        }

                        foreach (IPageFile file in page.Files)
                        {
                            // The extension is the text after the last '.'. For "page1.tif",
                            // LastIndexOf gives 5, so Substring(6, 9-5-1) returns "tif". A name
                            // with no dot gives -1, so Substring(0, Length) returns the whole
                            // name, e.g. "scan".
                            var fileExtension = file.Name.Substring((file.Name.LastIndexOf('.') + 1), (file.Name.Length - file.Name.LastIndexOf('.') - 1));
                            WorkItems.PageFileLogic.Add(cluster, p, GetPageFileTypeMap(file.Type), fileExtension, null, null, file.FileStream);
                        }
                    }
                }
                // Save and Release run inside the using block, so the PortableBatch is not yet
                // disposed when they execute.
                WorkItems.BatchLogic.Save(cluster, batch, null);
                WorkItems.BatchLogic.Release(cluster, batch);
            }
            // This is reached only if every step succeeded; any exception above propagates before
            // workItemId is assigned.
            workItemId = batch.Id;
            return batch;
        }

        /// <summary>
        /// Gets the type of the doc file.
        /// </summary>
        /// <param name="filetype">The filetype.</param>
        /// <returns>DocumentFileType.</returns>
        public static Contracts.WorkItems.DocumentFileType GetDocFileTypeMap(EVVIVO.Portability.Contracts.DocumentFileType filetype)
        {
            // Only Annotation maps to a type other than OCR; every other value, recognised or not,
            // returns OCR.
            if (filetype == EVVIVO.Portability.Contracts.DocumentFileType.OCR)
            {
                return Contracts.WorkItems.DocumentFileType.OCR;
            }
            else if (filetype == EVVIVO.Portability.Contracts.DocumentFileType.Annotation)
            {
                return Contracts.WorkItems.DocumentFileType.Annotation;
            }

            return Contracts.WorkItems.DocumentFileType.OCR;
        }

        /// <summary>
        /// Gets the type of the page file.
        /// </summary>
        /// <param name="filetype">The filetype.</param>
        /// <returns>PageFileType.</returns>
        public static Contracts.WorkItems.PageFileType GetPageFileTypeMap(EVVIVO.Portability.Contracts.PageFileType filetype)
        {

            // The four named types map one to one; any other value falls through to Source.
            if (filetype == EVVIVO.Portability.Contracts.PageFileType.Source)
            {
                return Contracts.WorkItems.PageFileType.Source;
            }
            else if (filetype == EVVIVO.Portability.Contracts.PageFileType.AnnotatedImage)
            {
                return Contracts.WorkItems.PageFileType.AnnotatedImage;
            }
            else if (filetype == EVVIVO.Portability.Contracts.PageFileType.OCR)
            {
                return Contracts.WorkItems.PageFileType.OCR;
            }
            else if (filetype == EVVIVO.Portability.Contracts.PageFileType.Word)
            {
                return Contracts.WorkItems.PageFileType.Word;
            }

            return Contracts.WorkItems.PageFileType.Source;
        }

        /// <summary>
        /// Gets the workflow.
        /// </summary>
        /// <param name="cluster">The cluster.</param>
        /// <param name="klpb">The klpb.</param>
        /// <returns>ActivityProcess.</returns>
        /// <exception cref="System.ArgumentException">No matching Workflow exists.</exception>
        /// <exception cref="System.Exception"></exception>
        private static Api.Configuration.ActivityProcess GetWorkflow(Configuration.Cluster cluster, PortableBatch klpb)
        {
            try
            {
                Api.Configuration.ActivityProcess workflow;

                workflow = null;
                // The workflow is looked up by the fixed name "Entry Process".
                var workflows = Configuration.ActivityProcessLogic.Get(cluster, null, "Entry Process", null, null);
                if (workflows != null && workflows.Payload.Count() > 0)
                {
                    // SingleOrDefault throws if more than one workflow matches, and the catch
                    // below wraps that as a general Exception.
                    workflow = new Configuration.ActivityProcess(cluster, workflows.Payload.SingleOrDefault());
                }

                if (workflow == null)
                {
                    // This is reached when the lookup returned nothing or an empty payload.
                    throw new ArgumentException("No matching Workflow exists.");
                }
                else
                {
                    return workflow;
                }
            }
            catch (Exception exception)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Failed to get workflow: ");
                sb.Append(exception.ToString());

                // The check compares the exact type, so only a plain ArgumentException stays an
                // ArgumentException. Subclasses and all other exceptions become Exception, and in
                // both cases the message is prefixed and the original is kept as the inner
                // exception.
                if (exception.GetType() != typeof(ArgumentException))
                {
                    throw new Exception(sb.ToString(), exception);
                }
                else
                {
                    throw new ArgumentException(sb.ToString(), exception);
                }
            }
        }
    }
}
