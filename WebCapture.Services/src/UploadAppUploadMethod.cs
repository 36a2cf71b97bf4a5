/*
 * Sends a queued file to an HTTP upload service in chunks, then polls the service until it reports
 * that processing is done. Upload runs the whole sequence on a thread-pool task and blocks the
 * caller until it ends. It reports progress, errors and cancellation through the queued file
 * instead of throwing. The three request helpers share the same headers: the temporary identity
 * token, the escaped service address and the batch id as StickyServer. Chunk upload fills 0 to 90
 * percent of progress, and server-side processing fills 91 to 100.
 */
using WebCapture.Contracts;
using WebCapture.Contracts.Domain;
using WebCapture.Services.Domain;
using CaptureLogger = EVVIVO.Logging.Contracts.ILogger;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Diagnostics;
using System.Net.Http.Formatting;

namespace WebCapture.Services
{
    public class UploadAppUploadMethod : IUploadMethod
    {
        /// <summary>
        /// Bytes per chunk; every chunk except the last is this long.
        /// </summary>
        private static long ChunkSize = 1024 * 1024 * 10; // 10mb

        /// <summary>
        /// Polling stops with a timeout error once this much time has passed after the last chunk
        /// was sent.
        /// </summary>
        private static TimeSpan ProgressTimeout = TimeSpan.FromHours(2);

        private CaptureLogger _logger;

        public UploadAppUploadMethod(CaptureLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Any failure counts as unavailable, including an unreachable service or a response
        /// without boolean Success and Data fields.
        /// </summary>
        public bool TestAvailibility(IQueuedUpload queuedFile)
        {
            try
            {
                var httpResponse = getWithAliasIdentityTokenAsync(queuedFile.AppsUri, queuedFile.AppsKLPBUploadToken, "UploadMTOMService/IsUploadAvailable", queuedFile.BatchID);

                httpResponse.Wait();

                return (bool)httpResponse.Result.Success && (bool)httpResponse.Result.Data;
            }
            catch
            {
                return false;
            }
        }

        public void Upload(IQueuedUpload queuedFile, Func<bool> shouldCancel)
        {
            var task = Task.Run(async () =>
            {
                queuedFile.UpdateProgress(0);

                if (shouldCancel())
                {
                    queuedFile.UpdateProgress(0);
                    return;
                }

                try
                {
                    // This is the float ceiling of Size over ChunkSize, so a 25 MB file (2.5
                    // chunks) needs 3 chunks.
                    long totalChunks = (long)Math.Ceiling((float)queuedFile.Size / (float)ChunkSize);

                    // The first chunk goes out with an empty StreamID. Each reply's StreamID is
                    // sent with the next chunk so the service can join the chunks.
                    queuedFile.StreamID = Guid.Empty;
                    long currentPosition = 0;
                    queuedFile.FileStream.Position = 0;

                    float progressPerChunk = 100f / totalChunks;

                    // Chunks are numbered from 1 so that the last one can be matched against
                    // totalChunks when reading.
                    for (var currentChunk = 1; currentChunk <= totalChunks; currentChunk++)
                    {
                        // Cancellation is checked only between chunks; it resets progress and ends
                        // without an error.
                        if (shouldCancel())
                        {
                            queuedFile.UpdateProgress(0);
                            return;
                        }

                        var chunkstartPosition = currentPosition;
                        byte[] chunkData;
                        // Reads this chunk and advances currentPosition by the bytes read, while
                        // chunkstartPosition keeps the offset sent as Position.
                        GetChunkFromStream(queuedFile.FileStream, currentChunk, totalChunks, ref currentPosition, out chunkData);

                        var chunk = new ChunkedUpload
                        {
                            StreamID = queuedFile.StreamID,
                            Position = chunkstartPosition,
                            TotalChunks = totalChunks,
                            BatchHash = queuedFile.Hash,
                            BatchName = queuedFile.BatchName,
                            BatchID = queuedFile.BatchID,
                            Target = queuedFile.ReleaseTarget,
                            BatchSize = queuedFile.Size
                        };
                        var response = await UploadChunk(queuedFile.AppsUri, queuedFile.AppsKLPBUploadToken, chunk, chunkData);

                        queuedFile.StreamID = response.StreamID;

                        // With 3 chunks, each chunk adds 33.3 points, so after the first chunk Map
                        // scales 33.3 into the 0 to 90 range and reports about 30.
                        queuedFile.UpdateProgress(Map(progressPerChunk * currentChunk, 0f, 100f, 0f, 90f));
                    }

                    var isDone = false;
                    var stopWatch = new Stopwatch();
                    stopWatch.Start();
                    var delay = 1;

                    // Polls until the service reports 100 or ProgressTimeout elapses, waiting 2,
                    // 4, 8, 16, 32 and then 60 seconds between polls.
                    while (!isDone && stopWatch.Elapsed < ProgressTimeout)
                    {
                        var progressResponse = await GetProgress(queuedFile.AppsUri, queuedFile.AppsKLPBUploadToken, queuedFile.BatchID);

                        if (progressResponse.Result != null)
                        {
                            // A server-reported exception or error key is thrown so that the catch
                            // below handles it like any local failure.
                            if (progressResponse.Result.Exception != null)
                            {
                                throw progressResponse.Result.Exception;
                            }

                            if (!string.IsNullOrEmpty(progressResponse.Result.ErrorKey))
                            {
                                throw new Exception(progressResponse.Result.ErrorKey);
                            }
                        }

                        queuedFile.UpdateProgress(Map(progressResponse.Progress, 0f, 100f, 91f, 100f));

                        if (progressResponse.Progress == 100)
                        {
                            isDone = true;
                            break;
                        }
                        delay = Math.Min(delay * 2, 60);

                        await Task.Delay(TimeSpan.FromSeconds(delay));
                    }

                    // The file stream is disposed on both completion and timeout. A timed-out
                    // batch resets progress and raises an error instead of throwing.
                    queuedFile.FileStream.Dispose();

                    if (!isDone)
                    {
                        queuedFile.UpdateProgress(0);
                        queuedFile.TriggerError(new Exception("Timeout when checking for progress"));
                    }

                    stopWatch.Stop();
                }
                catch (Exception e)
                {
                    // Failures from reading, posting or polling end here: the stream is disposed,
                    // progress is reset, and the error is passed to the queued file and logged.
                    queuedFile.FileStream.Dispose();
                    queuedFile.UpdateProgress(0);
                    queuedFile.TriggerError(e);

                    _logger.Fatal("Exception thrown UploadApp Upload Method", e);
                }
            });

            // Blocks until the task completes; exceptions are already handled inside it.
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns the parsed JSON as dynamic so callers can read fields such as Success and Data.
        /// The body is parsed whatever the HTTP status, and TestAvailibility turns any parse
        /// failure into false.
        /// </summary>
        private static async Task<dynamic> getWithAliasIdentityTokenAsync(string appsUri, string token, string apipath, Guid batchId)
        {

            using(var httpc = new HttpClient()){
                var uri = appsUri + "/api/" + apipath;
                httpc.DefaultRequestHeaders.Add("TempIdentityToken", token);
                httpc.DefaultRequestHeaders.Add("X-CSRF-URI", Uri.EscapeUriString(appsUri));
                httpc.DefaultRequestHeaders.Add("StickyServer", batchId.ToString());
                var response = await httpc.GetAsync(uri);
                var jsonString = await response.Content.ReadAsStringAsync();

                return JObject.Parse(jsonString);
            }
        }

        private async Task<IChunkResponse> UploadChunk(string appsUri, string token, IChunkedUpload chunk, byte[] data)
        {
            using (var httpc = new HttpClient())
            {
                    // keep the timeout really long, each chunk should take its own time and the actual upload process is kept under watchfullness
                    // by other controls. We are assuming that this method is called by an external continued watcher that checks for progress etc
                httpc.Timeout = TimeSpan.FromMinutes(10); 
                var uri = appsUri + "/api/Upload/UploadChunkedBatch";
                httpc.DefaultRequestHeaders.Add("TempIdentityToken", token);
                httpc.DefaultRequestHeaders.Add("X-CSRF-URI", Uri.EscapeUriString(appsUri));

                httpc.DefaultRequestHeaders.Add("StickyServer", chunk.BatchID.ToString());

                // The chunk metadata goes as form fields and the bytes as a file part named chunk,
                // with the batch name as its file name.
                var requestContent = new MultipartFormDataContent();

                requestContent.Add(new StringContent(chunk.StreamID.ToString()), "StreamID");
                requestContent.Add(new StringContent(chunk.Position.ToString()), "Position");
                requestContent.Add(new StringContent(chunk.BatchHash), "BatchHash");
                requestContent.Add(new StringContent(chunk.BatchName), "BatchName");
                requestContent.Add(new StringContent(chunk.Target.ToString()), "Target");
                requestContent.Add(new StringContent(chunk.BatchID.ToString()), "BatchID");
                requestContent.Add(new StringContent(chunk.BatchSize.ToString()), "BatchSize");
                requestContent.Add(new ByteArrayContent(data), "chunk", chunk.BatchName);

                var response = await httpc.PostAsync(uri, requestContent);
                // A non-success status throws, which ends the upload through Upload's catch.
                response.EnsureSuccessStatusCode();

                var jsonString = await response.Content.ReadAsStringAsync();

                dynamic result = JObject.Parse(jsonString);

                // The reply wraps the chunk result in a Data field; Upload passes its StreamID on
                // to the next chunk.
                return (IChunkResponse)result.Data.ToObject<ChunkResponse>();
            }
        }

        private async Task<BatchProgressResultData> GetProgress(string appsUri, string token, Guid batchId)
        {
                        using (var httpc = new HttpClient())
            {

                var uri = appsUri + "/api/Upload/PollChunkedBatchProgress";
                httpc.DefaultRequestHeaders.Add("TempIdentityToken", token);
                httpc.DefaultRequestHeaders.Add("X-CSRF-URI", Uri.EscapeUriString(appsUri));
                httpc.DefaultRequestHeaders.Add("StickyServer", batchId.ToString());
                
                // The batch id is posted as the JSON body. The Data of the reply carries the
                // Progress and any error result that Upload checks.
                var response = await httpc.PostAsJsonAsync(uri, batchId);
                response.EnsureSuccessStatusCode();

                var contentResponse = await response.Content.ReadAsAsync<BatchProgressResult>();

                return contentResponse.Data;
            }
        }

        private void GetChunkFromStream(Stream fileStream, long currentChunk, long totalChunks, ref long currentPosition, out byte[] buffer)
        {
            // Seeks to the saved position each time, so reads do not depend on where the stream
            // was left.
            fileStream.Position = currentPosition;
            long chunkLength = ChunkSize;
            // The last chunk takes whatever remains, for example 5 MB of a 25 MB file, rather than
            // a full ChunkSize.
            if (currentChunk == totalChunks)
            {
                chunkLength = fileStream.Length - fileStream.Position;
            }

            buffer = new byte[chunkLength];
            int read = fileStream.Read(buffer, 0, (int)chunkLength);
            currentPosition += read;
        }

        /// <summary>
        /// Linearly rescales value from the source range to the target range and rounds up. For
        /// example, server progress of 50 maps into the 91 to 100 range as 95.5, reported as 96.
        /// </summary>
        private int Map(float value, float fromSource, float toSource, float fromTarget, float toTarget)
        {
            return (int)Math.Ceiling((value - fromSource) / (toSource - fromSource) * (toTarget - fromTarget) + fromTarget);
        }
    }
}
