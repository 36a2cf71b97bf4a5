/*
 * Talks to a Core MTOM service for a queued upload. It caches one client per URL and binding pair,
 * obtained from the injected factory. TestAvailibility and Upload both resolve the client through
 * that cache and call Ping. TestAvailibility reports failure as false, while Upload sends errors
 * to the queued item's TriggerError and to the logger instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using CoreService;
using WebCapture.Contracts;
using WebCapture.Contracts.Services;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Services
{
    /// <summary>
    /// Uploads batches to Core through the MTOM service.
    /// </summary>
    public class IntranetMTOMUploadMethod : IUploadMethod
    {
        #region Private Members
        private EVVIVO.Logging.Contracts.ILogger _logger;
        private readonly IMTOMServiceFactory _mtomServiceFactory;
        private readonly int _chunkSize = 1000000;
        /// <summary>
        /// Holds clients keyed by getMTOMServiceKey and is never cleared, so a client lives as long
        /// as this instance.
        /// </summary>
        private Dictionary<int, ICoreServiceMTOM> _mtomServices = new Dictionary<int, ICoreServiceMTOM>();
        #endregion

        #region Constructor

        public IntranetMTOMUploadMethod(EVVIVO.Logging.Contracts.ILogger logger, IMTOMServiceFactory mtomServiceFactory)
        {
            _logger = logger;
            _mtomServiceFactory = mtomServiceFactory;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the cached MTOM service for the given URL and binding, creating it when needed.
        /// </summary>
        private ICoreServiceMTOM getMTOMServiceInstance(string mtomServiceURL, string bindingInformation)
        {
            // The first call for a pair creates the client through the factory; later calls with
            // the same strings return that same instance.
            int key = getMTOMServiceKey(mtomServiceURL, bindingInformation);
            if (!_mtomServices.ContainsKey(key))
            {
                _mtomServices.Add(key, _mtomServiceFactory.CreateInstance(mtomServiceURL, bindingInformation));
            }
            return _mtomServices[key];
        }

        private int getMTOMServiceKey(string mtomServiceURL, string bindingInformation)
        {
            // XORs the two string hashes, so the URL and binding must both be non-null; a null
            // throws NullReferenceException, which TestAvailibility turns into false.
            return mtomServiceURL.GetHashCode() ^ bindingInformation.GetHashCode();
        }

        private static void resetStream(Stream stream)
        {
            if (stream != null && stream.CanSeek && stream.Position != 0)
            {
                stream.Position = 0;
            }
        }

        private static string getMD5HashFromStream(Stream stream)
        {
            resetStream(stream);
            using (var md5 = MD5.Create("MD5"))
            {
                return Convert.ToBase64String(md5.ComputeHash(stream));
            }
        }

        private static byte[] getChunkFromStream(Stream stream, int currentChunk, int totalChunks, int chunksize)
        {
            int length = chunksize;
            int offset = (currentChunk - 1) * chunksize;
            if (currentChunk == totalChunks)
            {
                length = (int)(stream.Length - offset);
            }
            byte[] buffer = new byte[length];
            stream.Position = offset;
            stream.Read(buffer, 0, length);
            return buffer;
        }

        private BatchUploadResponse sendChunk(ICoreServiceMTOM mtomService, byte[] buffer, string fileHash, string appendName, bool completesUpload)
        {
            var request = new BatchUploadRequest(buffer, fileHash);
            request.AppendName = appendName;
            request.CompletesUpload = completesUpload;
            return mtomService.UploadBatch(request);
        }

        #endregion

        #region Interface Implementations

        /// <summary>
        /// Returns true only when a client can be obtained and Ping completes. Any exception,
        /// including failure to build the client, gives false. A client created here stays cached
        /// for Upload.
        /// </summary>
        public bool TestAvailibility(IQueuedUpload queuedFile)
        {
            try
            {
                getMTOMServiceInstance(queuedFile.MTOMServiceUrl, queuedFile.BindingInformation).Ping();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Upload(IQueuedUpload queuedFile, Func<bool> shouldCancel)
        {
            try
            {
                ICoreServiceMTOM mtomService = getMTOMServiceInstance(queuedFile.MTOMServiceUrl, queuedFile.BindingInformation);
                // The factory result is cached as-is, so a null client reaches the else branch and
                // is reported as an error rather than causing a null dereference.
                if (mtomService != null)
                {
                    mtomService.Ping();
                }
                else
                {
                    Exception exception = new Exception("Failed to create MTOM Service: " + queuedFile.MTOMServiceUrl);
                    queuedFile.TriggerError(exception);
                    _logger.Fatal("Exception thrown in Upload Processor ", exception);
                }
            }
            catch (Exception ex)
            {
                // Errors are recorded on the queued item and logged rather than rethrown, so the
                // caller's loop sees a normal return from Upload.
                queuedFile.TriggerError(ex);
                _logger.Fatal("Exception thrown in Upload Processor ", ex);
            }
        }

        #endregion
    }
}
