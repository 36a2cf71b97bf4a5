using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Batch.MAH.Domain.Projections;
using Batch.MAH.Domain.Services;
using DispatchLayer.Contracts.Domain;

namespace DispatchLayer.Contracts.Services
{
    public interface IDispatchLayerBatchService
    {
        Task UpsertBatchMetadata(BatchToken batchToken, List<BatchMetadataParameterValue> metadata);

        Task AddDocument(BatchToken batchToken, Guid documentId);

        Task UpsertDocumentMetadata(BatchToken batchToken, Guid documentId, List<BatchMetadataParameterValue> metadata);

        Task AddPage(BatchToken batchToken, Guid documentId, Guid pageId);

        Task UpsertPageMetadata(BatchToken batchToken, Guid documentId, Guid pageId, List<BatchMetadataParameterValue> metadata);

        /// <summary>
        /// Copies the stream, from its position to its end, into the batch; attach it to a document or page by the returned id.
        /// </summary>
        Task<StreamToken> MakeStreamAvailableToBatch(BatchToken batchToken, Stream stream);

        Task AddDocumentFile_ByStream(BatchToken batchToken, Guid streamId, Guid documentId, Guid documentFileId, DocumentFileType fileType, string fileName, string mimeType, string connectionStringName);

        Task AddPageFile_ByStream(BatchToken batchToken, Guid documentId, Guid pageId, Guid streamId, Guid pageFileId, int version, PageFileType fileType, string fileName, string mimeType, string connectionStringName);

        /// <summary>
        /// Deletes the batch's working folder, .batch and .info files; true when none of them remains, false when the batch is unknown.
        /// </summary>
        Task<bool> RemoveBatch(BatchToken batchToken);
    }
}
