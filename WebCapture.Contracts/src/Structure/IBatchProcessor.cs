/*
 * Operations on the batch, document and page structure. A batch is addressed by name, a document
 * in it by Guid and a page image by Guid within that document, so most methods take those keys in
 * that order. Pages and documents can be added, moved, copied, split or deleted, and metadata can
 * be set at batch or document level.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using System;
using System.Collections.Generic;

namespace WebCapture.Contracts.Structure
{
    public interface IBatchProcessor
    {
        Batch GetBatch(string batchName);
        List<Batch> GetAllBatches();
        /// <summary>
        /// profile defaults to null, so a batch can be added without a ScanProfile.
        /// </summary>
        Batch AddBatch(ScanProfile profile = null);
        /// <summary>
        /// targetIndex defaults to null, for a push with no chosen position.
        /// </summary>
        PageImage PushPage(string batchName, Guid documentId, Guid newGuid, long pageSize, int? targetIndex = null);
        void MovePageToIndex(string batchName, Guid documentId, Guid imageId, int pageNumber);
        PageImage GetPageImage(string batchName, Guid documentId, Guid imageId);
        void PurgeBatch(string batchName);
        Document GetDocument(string batchName, Guid documentId);
        Document PushDocument(string batchName, Guid documentId, string contentTypeId = "");
        void DeleteDocument(string batchName, Guid documentId);
        void AddDocumentFile(string batchName, Guid documentId, Guid documentFileId);
        void MovePageToDocument(string sourceBatchName, Guid sourceDocumentId, Guid imageId, Guid targetDocumentId, int targetPageNumber);
        /// <summary>
        /// Many-image form of MovePageToDocument, taking an array of image Guids.
        /// </summary>
        void MovePagesToDocument(string sourceBatchName, Guid sourceDocumentId, Guid[] sourceImageIds, Guid targetDocumentId, int targetPageNumber);
        void DeletePage(string batchName, Guid documentId, Guid imageId);
        void DeletePages(string batchName, Guid documentId, Guid[] imageIds);
        List<MetadataField> SetBatchMetadata(string batchName, string contentTypeId, List<MetadataField> metadata, bool preserveOnlyReservedWords = true);
        /// <summary>
        /// preserveOnlyReservedWords defaults to true and updateMarkedAsIndex to false;
        /// SetBatchMetadata has only the first of these.
        /// </summary>
        List<MetadataField> SetDocumentMetadata(string batchName, Guid documentId, string contentTypeId, List<MetadataField> metadata, bool preserveOnlyReservedWords = true, bool updateMarkedAsIndex = false);
        void UpdateStatusInformation(string batchName, BatchStatus batchStatus, string statusInformation);
        void SplitDocument(string batchName, Guid documentId, Guid pageId, string contentTypeId);
        /// <summary>
        /// Overload whose parameters match the fields of SplitDocumentCommand.
        /// </summary>
        void SplitDocument(string batchName, Guid documentId, Guid pageId, string contentTypeId, List<MetadataField> metadata);
        void CopyDocument(string batchName, Guid documentId, int targetDocumentNumber);
        void CopyPage(string sourceBatchName, Guid sourceDocumentId, Guid imageId, Guid targetDocumentId, int targetPageNumber);
    }
}
