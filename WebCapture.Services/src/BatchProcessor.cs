/*
 * Edits capture batches held by the batch locking service: documents, their ordered pages,
 * metadata and status. Each public method follows one pattern: get the per-batch lock object from
 * the service, hold a monitor lock on it, fetch the live batch, change it in place, then call
 * PersistBatchChanges. A missing lock, batch, document or page is logged as Fatal and the method
 * returns null or nothing. After most reorderings, removals and inserts, page order is renumbered
 * 1..n from list position by UpdatePageOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;

using WebCapture.Contracts.Config;
using WebCapture.Contracts.Services;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services
{
	using Batch = WebCapture.Contracts.Structure.Batch;

	public class BatchProcessor : IBatchProcessor
	{
		private readonly ILogger _logger;
		/// <summary>
		/// Supplies the per-batch lock objects and the live Batch instances that the methods below
		/// change in place, and persists or removes them.
		/// </summary>
		private readonly IBatchLockingService _batchLockingService;

		public BatchProcessor(IWebCaptureConfiguration configuration, ILogger logger, IBatchLockingService batchLockingService)
		{
			_logger = logger;
			_batchLockingService = batchLockingService;
		}

		/// <summary>
		/// Copies the batch with Clone while its lock is held, so no other method here can change
		/// it mid-copy. Returns null if either the lock or the batch is missing.
		/// </summary>
		public Batch GetBatch(string batchName)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal("Unable to retrieve batch: " + batchName);
				return null;
			}

			Batch batch;
			lock (batchLock)
			{
				batch = _batchLockingService.GetBatch(batchName)?.Clone();
			}

			return batch;
		}

		/// <summary>
		/// Delegates to the service without taking any batch lock.
		/// </summary>
		public List<Batch> GetAllBatches()
		{
			return _batchLockingService.GetAllBatches();
		}

		public Batch AddBatch(ScanProfile profile)
		{
			return _batchLockingService.AddBatch(profile);
		}

		/// <summary>
		/// Adds a page to a document, storing pageSize as a string metadata field. A targetIndex
		/// that is null or greater than the page count appends the page. Any other value inserts it
		/// at that zero-based list position, and the whole document is then renumbered.
		/// </summary>
		public PageImage PushPage(string batchName, Guid documentId, Guid pageId, long pageSize, int? targetIndex = null)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to add page for batch: {batchName}, document: {documentId}");

				return null;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to add page. Batch does not exist.");

					return null;
				}

				var document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					_logger.Fatal("Unable to add page. Document does not exist.");

					return null;
				}

				var metadata = new List<MetadataField>{ new MetadataField("pageSize", pageSize.ToString(), false) };

				var pageImage = new PageImage
				{
					Captured = DateTime.Now,
					PageImageId = pageId,
					Metadata = metadata
				};

				if (!targetIndex.HasValue || targetIndex > document.Pages.Count)
				{
					// With pages ordered 1, 2, 3 the new page gets 4. In an empty document the
					// null-coalescing gives 0 + 1 = 1.
					pageImage.PageOrder = (document.Pages.LastOrDefault()?.PageOrder ?? 0) + 1;
					document.Pages.Add(pageImage);
				}
				else
				{
					// This value is overwritten by UpdatePageOrder below. With three pages and
					// targetIndex 1, the page goes to list position 1 and ends with PageOrder 2. A
					// targetIndex equal to the count also takes this branch, and Insert at Count
					// appends.
					pageImage.PageOrder = (uint)targetIndex.Value;
					document.Pages.Insert(targetIndex.Value, pageImage);
					UpdatePageOrder(document);
				}

				_batchLockingService.PersistBatchChanges(batch);

				return pageImage;
			}
		}

		/// <summary>
		/// Moves one page within a document. newIndex is read as a zero-based position in the list
		/// before the page is taken out. Afterwards every page in the document is renumbered.
		/// </summary>
		public void MovePageToIndex(string batchName, Guid documentId, Guid imageId, int newIndex)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to move page for batch: {batchName}, document: {documentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to move page. Batch does not exist.");

					return;
				}

				var document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					_logger.Fatal("Unable to move page. Document does not exist.");

					return;
				}

				var pageImage = document.Pages.FirstOrDefault(p => p.PageImageId == imageId);
				if (pageImage == null)
				{
					_logger.Fatal("Unable to move page. Page does not exist.");

					return;
				}

				var index = document.Pages.IndexOf(pageImage);
				document.Pages.RemoveAt(index);

				// if adjusting index, we want to consider that only one place moves
				if (newIndex > index)
				{
					// Worked example: pages A B C D, moving A (index 0) to newIndex 3. After
					// removal the list is B C D, newIndex becomes 2, and the insert gives B C A D,
					// so A lands just before D, the page that held position 3.
					newIndex--;
				}

				document.Pages.Insert(newIndex, pageImage);
				UpdatePageOrder(document);

				_batchLockingService.PersistBatchChanges(batch);
			}
		}

		/// <summary>
		/// Returns the live page object from the batch, not a copy. Returns null if the batch,
		/// document or page is missing.
		/// </summary>
		public PageImage GetPageImage(string batchName, Guid documentId, Guid imageId)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to retrieve page for batch: {batchName}, document: {documentId}");

				return null;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to retrieve page. Batch does not exist.");

					return null;
				}

				var document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					_logger.Fatal("Unable to retrieve page. Document does not exist.");

					return null;
				}

				return document.Pages.FirstOrDefault(p => p.PageImageId == imageId);
			}
		}

		/// <summary>
		/// Removal happens under the batch lock, so it cannot interleave with another edit of the
		/// same batch made through this class.
		/// </summary>
		public void PurgeBatch(string batchName)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal("Unable to purge batch for batch: " + batchName);

				return;
			}

			lock (batchLock)
			{
				_batchLockingService.RemoveBatch(batchName);
			}
		}

		/// <summary>
		/// Appends a new empty document at the end of the batch's document list. contentTypeId
		/// defaults to an empty string.
		/// </summary>
		public Document PushDocument(string batchName, Guid documentId, string contentTypeId = "")
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to add document for batch: {batchName}, document: {documentId}");
				return null;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to add document. Batch does not exist.");

					return null;
				}

				var document = new Document { DocumentId = documentId, ContentTypeId = contentTypeId };

				batch.Documents.Add(document);

				_batchLockingService.PersistBatchChanges(batch);

				return document;
			}
		}

		/// <summary>
		/// Moves one page into another document of the same batch. targetPageNumber is a zero-based
		/// list position, and any value at or above the target's page count appends. When source
		/// and target are the same document, the call is handed to MovePageToIndex before any lock
		/// is taken here, since that method locks for itself.
		/// </summary>
		public void MovePageToDocument(string sourceBatchName, Guid sourceDocumentId, Guid imageId, Guid targetDocumentId, int targetPageNumber)
		{
			if (sourceDocumentId == targetDocumentId)
			{
				MovePageToIndex(sourceBatchName, sourceDocumentId, imageId, targetPageNumber);

				return;
			}

			var batchLock = _batchLockingService.GetBatchLock(sourceBatchName);

			if (batchLock == null)
			{
				_logger.Fatal($"Unable to move page for batch: {sourceBatchName}, sourceDocument: {sourceDocumentId}, targetDocument: {targetDocumentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(sourceBatchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to move page. Batch does not exist.");

					return;
				}

				var sourceDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == sourceDocumentId);
				var targetDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == targetDocumentId);

				if (sourceDocument == null || targetDocument == null)
				{
					_logger.Fatal("Unable to move page. Document does not exist.");

					return;
				}

				var sourcePage = sourceDocument.Pages.FirstOrDefault(p => p.PageImageId == imageId);

				if (sourcePage == null)
				{
					_logger.Fatal("Unable to move page. Page does not exist.");

					return;
				}

				// The page is removed from the source first, so both documents are renumbered
				// after the insert.
				sourceDocument.Pages.Remove(sourcePage);

				if (targetPageNumber >= targetDocument.Pages.Count)
				{
					targetDocument.Pages.Add(sourcePage);
				}
				else
				{
					targetDocument.Pages.Insert(targetPageNumber, sourcePage);
				}

				UpdatePageOrder(sourceDocument);
				UpdatePageOrder(targetDocument);

				_batchLockingService.PersistBatchChanges(batch);
			}
		}

		/// <summary>
		/// Moves several pages into a target document at targetPageNumber. Within one document it
		/// repeatedly calls MovePageToIndex. That call takes the same lock again on the same
		/// thread, which C# monitor locks allow because they are reentrant.
		/// </summary>
		public void MovePagesToDocument(string sourceBatchName, Guid sourceDocumentId, Guid[] sourceImageIds, Guid targetDocumentId, int targetPageNumber)
		{
			var batchLock = _batchLockingService.GetBatchLock(sourceBatchName);

			if (batchLock == null)
			{
				_logger.Fatal($"Unable to move pages for batch: {sourceBatchName}, sourceDocument: {sourceDocumentId}, targetDocument: {targetDocumentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(sourceBatchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to move pages. Batch does not exist.");

					return;
				}

				// Each page after the first is targeted at the PageOrder of the page moved just
				// before it. Because the orders are 1-based, that is the list position right after
				// the previous page. Example: A B C D E, ids [A, B], target 4. A moves to give B C
				// D A E, where A has order 4. B is then targeted at 4, which becomes 3 after
				// removal, giving C D A B E.
				if (sourceDocumentId == targetDocumentId && sourceImageIds != null)
				{
					for (var i = 0; i < sourceImageIds.Length; i++)
					{
						if (i != 0)
						{
							var sourceDoc = batch.Documents.FirstOrDefault(d => d.DocumentId == sourceDocumentId);
							var sourcePg = sourceDoc?.Pages.FirstOrDefault(p => p.PageImageId == sourceImageIds[i - 1]);

							if (sourcePg != null)
							{
								targetPageNumber = (int)sourcePg.PageOrder;
							}
							else
							{
								// If the previous page cannot be found, the target just advances
								// by one position.
								targetPageNumber += 1;
							}
						}

						MovePageToIndex(sourceBatchName, sourceDocumentId, sourceImageIds[i], targetPageNumber);
					}

					return;
				}

				var sourceDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == sourceDocumentId);
				var targetDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == targetDocumentId);

				if (sourceDocument == null || targetDocument == null)
				{
					_logger.Fatal("Unable to move pages. Document does not exist.");

					return;
				}

				// The selected pages keep their order within the source document, not the order of
				// sourceImageIds. Ids not found in the source are ignored.
				var sourcePages = sourceDocument.Pages.Where(p => sourceImageIds.Any(s => s == p.PageImageId)).ToList();

				if (sourcePages == null || sourcePages.Count() <= 0)
				{
					_logger.Fatal("Unable to move page. Pages do not exist.");

					return;
				}

				// Removal happens before the insert, and both documents are renumbered afterwards.
				foreach (var page in sourcePages)
				{
					sourceDocument.Pages.Remove(page);
				}

				if (targetPageNumber >= targetDocument.Pages.Count)
				{
					targetDocument.Pages.AddRange(sourcePages);
				}
				else
				{
					targetDocument.Pages.InsertRange(targetPageNumber, sourcePages);
				}

				UpdatePageOrder(sourceDocument);
				UpdatePageOrder(targetDocument);

				_batchLockingService.PersistBatchChanges(batch);
			}
		}

		/// <summary>
		/// Removes a page and renumbers the document. If no page has that id, FirstOrDefault yields
		/// null and List.Remove finds nothing. The document is still renumbered and persisted.
		/// </summary>
		public void DeletePage(string batchName, Guid documentId, Guid imageId)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to delete page for batch: {batchName}, document: {documentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to delete page. Batch does not exist.");

					return;
				}

				var document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					_logger.Fatal("Unable to delete page. Document does not exist.");

					return;
				}

				var pageImage = document.Pages.FirstOrDefault(p => p.PageImageId == imageId);
				document.Pages.Remove(pageImage);
				UpdatePageOrder(document);

				_batchLockingService.PersistBatchChanges(batch);
			}
		}

		/// <summary>
		/// Removes each listed page. Unknown ids are skipped in the same way as in DeletePage. A
		/// null or empty id array is logged with the same message as a missing document.
		/// </summary>
		public void DeletePages(string batchName, Guid documentId, Guid[] imageIds)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);

			if (batchLock == null)
			{
				_logger.Fatal($"Unable to delete page for batch: {batchName}, document: {documentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to delete page. Batch does not exist.");

					return;
				}

				var document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				// Only one renumber and one persist happen, after all removals.
				if (document == null || imageIds == null || imageIds.Length <= 0)
				{
					_logger.Fatal("Unable to delete page. Document does not exist.");

					return;
				}

				foreach (var imageId in imageIds)
				{
					var pageImage = document.Pages.FirstOrDefault(p => p.PageImageId == imageId);
					document.Pages.Remove(pageImage);
				}

				UpdatePageOrder(document);

				_batchLockingService.PersistBatchChanges(batch);
			}
		}

		/// <summary>
		/// Replaces the batch's content type and merges the given fields into its metadata through
		/// MetadataUtility.AppendOverrideMetadata, passing preserveOnlyReservedWords along.
		/// </summary>
		public List<MetadataField> SetBatchMetadata(string batchName, string contentTypeId, List<MetadataField> metadata, bool preserveOnlyReservedWords = true)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal("Unable to set batch metadata for batch: " + batchName);
				return null;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch != null)
				{
					batch.ContentTypeId = contentTypeId;

					batch.Metadata = MetadataUtility.AppendOverrideMetadata(batch.Metadata, metadata, preserveOnlyReservedWords);

					_batchLockingService.PersistBatchChanges(batch);

					// ToList returns a new list, so the caller gets a separate list from the one
					// stored on the batch.
					return batch.Metadata.ToList();
				}

				_logger.Fatal("Unable to set batch metadata. Batch does not exist.");
			}

			return null;
		}

		/// <summary>
		/// Works like SetBatchMetadata but on one document.
		/// </summary>
		public List<MetadataField> SetDocumentMetadata(string batchName, Guid documentId, string contentTypeId, List<MetadataField> metadata, bool preserveOnlyReservedWords = true, bool updateMarkedAsIndex = false)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to set document metadata for batch: {batchName}, document: {documentId}");

				return null;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to set document metadata. Batch does not exist.");

					return null;
				}

				Document document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					_logger.Fatal("Unable to set document metadata. Document does not exist.");

					return null;
				}

				document.ContentTypeId = contentTypeId;

				document.Metadata = MetadataUtility.AppendOverrideMetadata(document.Metadata, metadata, preserveOnlyReservedWords);

				// This flag can only be set to true here. Passing false leaves an existing true
				// value as it is.
				if (updateMarkedAsIndex)
				{
					document.MarkedAsIndexed = true;
				}

				_batchLockingService.PersistBatchChanges(batch);

				return document.Metadata.ToList();
			}
		}
		
		/// <summary>
		/// Unlike the other mutators, a missing lock or batch returns silently without logging.
		/// </summary>
		public void UpdateStatusInformation(string batchName, BatchStatus batchStatus, string statusInformation)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null) return;
			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch != null)
				{
					batch.Status = batchStatus;
					batch.StatusInformation = statusInformation;

					_batchLockingService.PersistBatchChanges(batch);
				}
			}
		}

		/// <summary>
		/// Renumbers pages from their list position, starting at 1. Three pages get orders 1, 2 and
		/// 3 whatever values they held before.
		/// </summary>
		private void UpdatePageOrder(Document document)
		{
			for (var i = 0; i < document.Pages.Count; i++)
			{
				document.Pages[i].PageOrder = (uint)(i + 1);
			}
		}

		/// <summary>
		/// Same as the overload below with an empty metadata list.
		/// </summary>
		public void SplitDocument(string batchName, Guid documentId, Guid pageId, string contentTypeId)
		{
			SplitDocument(batchName, documentId, pageId, contentTypeId, new List<MetadataField>());
		}

		/// <summary>
		/// Cuts a document at the given page. That page and every page after it move into a new
		/// document with a fresh id, inserted immediately after the source document.
		/// </summary>
		public void SplitDocument(string batchName, Guid documentId, Guid pageId, string contentTypeId, List<MetadataField> metadata)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to delete page for batch: {batchName}, document: {documentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to split document. Batch does not exist.");

					return;
				}

				var documentIndex = batch.Documents.FindIndex(d => d.DocumentId == documentId);
				if (documentIndex == -1)
				{
					_logger.Fatal("Unable to split document. Document does not exist.");

					return;
				}

				var pageIndex = batch.Documents[documentIndex].Pages.FindIndex(p => p.PageImageId == pageId);
				if (pageIndex == -1)
				{
					_logger.Fatal("Unable to split document. Page does not exist.");

					return;
				}

				// Example: five pages split at index 2 gives countPages 3. The new document gets
				// pages 3 to 5, renumbered 1 to 3, and the source keeps pages 1 and 2. Splitting
				// at the first page leaves the source document with no pages.
				var countPages = batch.Documents[documentIndex].Pages.Count - pageIndex;

				Document newDocument = new Document { DocumentId = Guid.NewGuid(), ContentTypeId = contentTypeId };
				newDocument.Pages.AddRange(batch.Documents[documentIndex].Pages.GetRange(pageIndex, countPages));

				// The caller's field objects are added to the new document itself, not copies of
				// them.
				if (metadata != null)
				{
					foreach (var field in metadata)
					{
						newDocument.Metadata.Add(field);
					}
				}

				// The source document is not renumbered. The pages it keeps form a prefix, so
				// their orders stay 1..n if they were sequential before the split.
				batch.Documents[documentIndex].Pages.RemoveRange(pageIndex, countPages);
				batch.Documents.Insert(documentIndex + 1, newDocument);
				UpdatePageOrder(newDocument);

				_batchLockingService.PersistBatchChanges(batch);
			}
		}

		/// <summary>
		/// Returns the live document object, or null if it is not found.
		/// </summary>
		public Document GetDocument(string batchName, Guid documentId)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to retrieve document for batch: {batchName}, document: {documentId}");
				return null;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to retrieve document. Batch does not exist.");
					return null;
				}

				return batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
			}
		}

		public void DeleteDocument(string batchName, Guid documentId)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to delete document for batch: {batchName}, document: {documentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to delete document. Batch does not exist.");
					return;
				}

				var document = batch.Documents.Find(d => d.DocumentId == documentId);
				if (document != null)
				{
					batch.Documents.Remove(document);

					_batchLockingService.PersistBatchChanges(batch);
				}
				else
				{
					_logger.Fatal("Unable to delete document. Document does not exist.");
				}
			}
		}

		/// <summary>
		/// Inserts a clone of a document at the zero-based position targetDocumentNumber, appending
		/// when that is at or past the end. The copy gets a new document id, new document file ids
		/// and new page ids, so lookups by id can tell it apart from the source.
		/// </summary>
		public void CopyDocument(string batchName, Guid documentId, int targetDocumentNumber)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to copy document for batch: {batchName}, document: {documentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to copy document. Batch does not exist.");
					return;
				}

				var sourceDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (sourceDocument != null)
				{
					var copyDocument = sourceDocument.Clone();
					copyDocument.DocumentId = Guid.NewGuid();

					if (copyDocument.DocumentFileIds != null && copyDocument.DocumentFileIds.Count > 0)
					{
						for (var i = 0; i < copyDocument.DocumentFileIds.Count; i++)
						{
							copyDocument.DocumentFileIds[i] = Guid.NewGuid();
						}
					}

					if (copyDocument.Pages != null && copyDocument.Pages.Count > 0)
					{
						foreach (var page in copyDocument.Pages)
						{
							page.PageImageId = Guid.NewGuid();
						}
					}

					// Page orders come over with the clone and are not renumbered, because the
					// page list is copied whole.
					if (targetDocumentNumber >= batch.Documents.Count)
					{
						batch.Documents.Add(copyDocument);
					}
					else
					{
						batch.Documents.Insert(targetDocumentNumber, copyDocument);
					}

					_batchLockingService.PersistBatchChanges(batch);
				}
				else
				{
					_logger.Fatal("Unable to copy document. Document does not exist.");
				}
			}
		}

		/// <summary>
		/// Inserts a clone of one page, with a new id, into the target document at a zero-based
		/// position; values at or past the end append. The source keeps its page. If either
		/// document is missing, nothing is logged.
		/// </summary>
		public void CopyPage(string sourceBatchName, Guid sourceDocumentId, Guid imageId, Guid targetDocumentId, int targetPageNumber)
		{
			var batchLock = _batchLockingService.GetBatchLock(sourceBatchName);
			if (batchLock == null)
			{
				_logger.Fatal($"Unable to copy page for batch: {sourceBatchName}, sourceDocument: {sourceDocumentId}, targetDocument: {targetDocumentId}");
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(sourceBatchName);
				if (batch == null)
				{
					_logger.Fatal("Unable to copy page. Batch does not exist.");
					return;
				}

				var sourceDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == sourceDocumentId);
				var targetDocument = batch.Documents.FirstOrDefault(d => d.DocumentId == targetDocumentId);
				if (sourceDocument != null && targetDocument != null)
				{
					var sourcePage = sourceDocument.Pages.FirstOrDefault(p => p.PageImageId == imageId);
					if (sourcePage != null)
					{
						var targetPage = sourcePage.Clone();
						targetPage.PageImageId = Guid.NewGuid();

						if (targetPageNumber >= targetDocument.Pages.Count)
						{
							targetDocument.Pages.Add(targetPage);
						}
						else
						{
							targetDocument.Pages.Insert(targetPageNumber, targetPage);
						}

						// The source's page list is unchanged by a copy, so renumbering it only
						// normalises orders that already existed.
						UpdatePageOrder(sourceDocument);
						UpdatePageOrder(targetDocument);

						_batchLockingService.PersistBatchChanges(batch);
					}
					else
					{
						_logger.Fatal("Unable to copy page. Page does not exist.");
					}
				}
			}

		}

		/// <summary>
		/// Records a file id on a document. Each failure case returns silently without logging.
		/// </summary>
		public void AddDocumentFile(string batchName, Guid documentId, Guid documentFileId)
		{
			var batchLock = _batchLockingService.GetBatchLock(batchName);
			if (batchLock == null)
			{
				return;
			}

			lock (batchLock)
			{
				var batch = _batchLockingService.GetBatch(batchName);
				if (batch == null)
				{
					return;
				}

				var document = batch.Documents.FirstOrDefault(d => d.DocumentId == documentId);
				if (document == null)
				{
					return;
				}

				document.DocumentFileIds.Add(documentFileId);
				_batchLockingService.PersistBatchChanges(batch);
			}
		}
	}
}
