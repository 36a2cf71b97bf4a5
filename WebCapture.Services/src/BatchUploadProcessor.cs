using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using WebCapture.Contracts;
using WebCapture.Contracts.Services;
using EVVIVO.Logging.Contracts;
using System.Xml.Linq;
using CoreService;
using System.ServiceModel.Description;
using Capture.Core.Data.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using EVVIVO.Portability.Batch;
using Autofac;
using System.Net.Http;
using DispatchLayer.Contracts.Services;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;

namespace WebCapture.Services
{
    /// <summary>
    /// Takes items from a queue and uploads them past a specific time, for the appropriate type of upload.
    /// </summary>
    /// <remarks>a separate thread from the http request is used so that we can return from the post request 
    /// immediately and don't have to wait for the upload to complete.  if we wait, the page waits, and the
    /// ASP session is locked.</remarks>
    public class BatchUploadProcessor : IBatchUploadProcessor
    {
        #region Private Members
        private readonly EVVIVO.Logging.Contracts.ILogger _logger;
        private Task _longRunningTask = null;
        private IntranetMTOMUploadMethod _mtomUpload;
        private UploadAppUploadMethod _appUpload;
        private IDispatchLayerBatchService _BatchService;
        private readonly SynchronizedCollection<string> _uploadsToCancel = new SynchronizedCollection<string>();
        private readonly BlockingCollection<IQueuedUpload> _uploadsToProcess = new BlockingCollection<IQueuedUpload>();
        #endregion

        #region Constructor

        /// <summary>
        /// Sets up a task to start processing the upload queue.
        /// </summary>
        public BatchUploadProcessor(EVVIVO.Logging.Contracts.ILogger logger, IntranetMTOMUploadMethod mtomUpload, UploadAppUploadMethod appUpload, IDispatchLayerBatchService batchService)
        {
            _logger = logger;
            _appUpload = appUpload;
            _mtomUpload = mtomUpload;
            _BatchService = batchService;
            _longRunningTask = Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.Name = "Upload Thread";

                foreach (var queuedFile in _uploadsToProcess.GetConsumingEnumerable())
                {
                    try
                    {
                        IUploadMethod uploadMethod = null;
                        
                        if (_appUpload.TestAvailibility(queuedFile))
                        {
                            uploadMethod = _appUpload;
                        }

                        if (null == uploadMethod) // The upload method could not be determined.
                        {
                            Exception exception = new Exception("Failed to create connect to service: " + queuedFile.MTOMServiceUrl);
                            queuedFile.TriggerError(exception);
                            _logger.Fatal("Could not connect to service ", exception);
                        }                   
                        else
                        {
                            Func<bool> shouldCancel = () => _uploadsToCancel.Contains(queuedFile.BatchName);

                            uploadMethod.Upload(queuedFile, shouldCancel);

                            // If the upload was not canceled, remove it from the list of items to cancel.
                            if (shouldCancel())
                                _uploadsToCancel.Remove(queuedFile.BatchName);
                        }
                    }
                    catch (Exception ex)
                    {
                        queuedFile.TriggerError(ex);
                        _logger.Fatal("Exception thrown in Upload Processor ", ex);
                    }
                    finally
                    {
                        try
                        {
                            // Clean up after upload attempt.
                            queuedFile.FileStream.Dispose();

                            // Remove the batch from the working folder.
                            var result = _BatchService.RemoveBatch(queuedFile.BatchToken).GetAwaiter().GetResult();
                            if (!result)
                            {
                                _logger.Warning($"Failed to remove batch with id '{queuedFile.BatchToken.BatchId}'; " +
                                    $"constituent .batch and .info files may remain on disk.");
                            }
                        }
                        catch (Exception cleanupEx)
                        {
                            _logger.Fatal("Exception thrown while cleaning up upload ", cleanupEx);
                        }
                    }
                }
            }, TaskCreationOptions.LongRunning);
        }

        #endregion

        #region Interface Implementations

        /// <summary>
        /// Adds an item to a queue to be processed by the upload thread when it is finished with any previous item it might be working on
        /// </summary>
        /// <param name="upload">The upload to queue</param>
        public void Enqueue(IQueuedUpload upload)
        {
            _uploadsToProcess.Add(upload);
            _logger.Debug("Upload enqueued to the upload thread");
        }

        /// <summary>
        /// Removes a batch from the queue to process if it's possible
        /// </summary>
        public void StopBatch(string batchName)
        {
            _uploadsToCancel.Add(batchName);
        }

        public void Dispose()
        {
            _uploadsToProcess.CompleteAdding();
            _longRunningTask.Wait();
            _longRunningTask.Dispose();
        }
        #endregion
    }
}
