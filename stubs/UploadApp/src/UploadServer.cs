/*
 * Stand-in for the back end's upload web API (a server outside this repository) with the three calls the client's
 * UploadAppUploadMethod makes: availability, a chunk of a batch container (multipart form data, written at its
 * position), and the progress of a batch, answered from what was received; a complete container whose xxHash differs
 * from the one the client sent fails with an error key.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using MAH.Systems.Binary.Strategies.Hash;
using Newtonsoft.Json;

namespace UploadApp
{
    public class UploadServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;
        private readonly ConcurrentDictionary<Guid, UploadedBatch> _batches = new ConcurrentDictionary<Guid, UploadedBatch>();

        public UploadServer(int port, string folder)
        {
            _folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(_folder);
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
        }

        /// <summary>
        /// Called with each chunk's batch name before the chunk is answered.
        /// </summary>
        public Action<string> OnChunk { get; set; } = batchName => { };

        public class UploadedBatch
        {
            public Guid StreamID;
            public string BatchName;
            public string Hash;
            public long Size;
            public long Received;
            public string FilePath;
        }

        public UploadedBatch Batch(Guid batchId) => _batches.TryGetValue(batchId, out var batch) ? batch : null;

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
                return;
            }

            object answer;
            try
            {
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/api/UploadMTOMService/IsUploadAvailable":
                        answer = new { Success = true, Data = true };
                        break;
                    case "/api/Upload/UploadChunkedBatch":
                        answer = new { Success = true, Data = TakeChunk(context.Request) };
                        break;
                    case "/api/Upload/PollChunkedBatchProgress":
                        using (var reader = new StreamReader(context.Request.InputStream))
                        {
                            answer = new { Success = true, Data = Progress(JsonConvert.DeserializeObject<Guid>(reader.ReadToEnd())) };
                        }
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        context.Response.Close();
                        return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                context.Response.StatusCode = 500;
                context.Response.Close();
                return;
            }

            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(json, 0, json.Length);
            context.Response.Close();
        }

        private object TakeChunk(HttpListenerRequest request)
        {
            var content = new StreamContent(request.InputStream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
            var parts = content.ReadAsMultipartAsync().Result.Contents;
            string Field(string name) => parts.First(p => p.Headers.ContentDisposition.Name.Trim('"') == name).ReadAsStringAsync().Result;

            var batchId = Guid.Parse(Field("BatchID"));
            var batch = _batches.GetOrAdd(batchId, id => new UploadedBatch
            {
                StreamID = Guid.NewGuid(),
                FilePath = Path.Combine(_folder, id + ".batch")
            });
            batch.BatchName = Field("BatchName");
            batch.Hash = Field("BatchHash");
            batch.Size = long.Parse(Field("BatchSize"));

            var data = parts.First(p => p.Headers.ContentDisposition.Name.Trim('"') == "chunk").ReadAsByteArrayAsync().Result;
            lock (batch)
            {
                using (var file = new FileStream(batch.FilePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    file.Position = long.Parse(Field("Position"));
                    file.Write(data, 0, data.Length);
                }
                batch.Received += data.Length;
            }

            OnChunk(batch.BatchName);
            return new { StreamID = batch.StreamID, StatusCode = HttpStatusCode.OK, IsSuccess = true };
        }

        private object Progress(Guid batchId)
        {
            var batch = Batch(batchId);
            if (batch == null)
            {
                return new { Progress = 0, Result = new { ErrorKey = "UnknownBatch" } };
            }
            if (batch.Received < batch.Size)
            {
                return new { Progress = 100f * batch.Received / batch.Size, Result = (object)null };
            }

            using (var file = File.OpenRead(batch.FilePath))
            {
                return new XXHashBinaryStrategy().ComputeHash(file) == batch.Hash
                    ? new { Progress = 100f, Result = (object)null }
                    : (object)new { Progress = 0f, Result = new { ErrorKey = "HashMismatch" } };
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
