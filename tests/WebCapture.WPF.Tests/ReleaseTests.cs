using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using MAH.Systems.Binary.Strategies.Hash;
using Newtonsoft.Json.Linq;
using UploadApp;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Structure;
using WebCapture.Security;
using Xunit;

namespace WebCapture.WPF.Tests
{
    [Collection("Started client")]
    public class ReleaseTests : IDisposable
    {
        private const string UserToken = "token-1";
        private readonly StartedClient _client;
        private readonly int _port = FreePort();
        private readonly UploadServer _upload;

        public ReleaseTests(StartedClient client)
        {
            _client = client;
            _upload = new UploadServer(_port, Path.Combine(client.Home, "uploads"));
            _upload.Start();
        }

        public void Dispose() => _upload.Dispose();

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A batch holding one document a page of the TIFF file.
        /// </summary>
        private string BatchOfDocuments(string tiff)
        {
            _client.Send(new AddBatchCommand { Profile = new ScanProfile() });
            var batchName = (string)_client.WaitFor(WebCaptureEvent.CurrentWorkingBatch)["Batch"]["BatchName"];
            _client.Send(new ImportFileCommand { BatchName = batchName, BlockedFileExtensions = new List<string>(),
                SeparationSettings = new SeparationSettings { Type = SeparationType.PageCount, Settings = "{\"PagesPerDocument\":1}" },
                PopulationSettings = new PopulationSettings(), PageRemovalSettings = new PageRemovalSettings() });
            StartedClientTests.PickInFileDialog(tiff);
            Assert.NotNull(_client.WaitFor(WebCaptureEvent.ImportCompleted, 120));
            return batchName;
        }

        private void Release(string batchName, int port)
        {
            _client.Send(new ReleaseBatchCommand { BatchName = batchName, ReleaseTarget = ReleaseTarget.Process, AppsUri = "http://127.0.0.1:" + port,
                AppsKLPBUploadToken = "upload-token", Username = "user-1", UserToken = UserToken, ProcessName = "Invoices" });
        }

        [Fact]
        public void ABatchOfTwoDocumentsIsUploadedAndCleanedUp()
        {
            var batchName = BatchOfDocuments(StartedClientTests.MakeTiff(_client.Home, 2, 400, 300));
            Release(batchName, _port);

            Assert.Equal((int)BatchStatus.Uploading, (int)_client.WaitFor(WebCaptureEvent.BatchStatusChangedEvent)["Batch"]["Status"]);
            var released = _client.WaitFor(WebCaptureEvent.BatchReleasedEvent, 120);
            Assert.Equal(2, (int)released["DocumentsPerBatch"]);
            Assert.DoesNotContain(_client.WaitFor(WebCaptureEvent.GetAllBatches)["Batches"], b => (string)b["BatchName"] == batchName);

            var uploaded = _upload.Batch(BatchUtility.GenerateGuidFromString(batchName, UserToken));
            Assert.Equal(uploaded.Size, uploaded.Received);
            using (var container = File.OpenRead(uploaded.FilePath))
            {
                Assert.Equal(uploaded.Hash, new XXHashBinaryStrategy().ComputeHash(container));
                using (var zip = new ZipArchive(container))
                using (var manifest = new StreamReader(zip.GetEntry("batch.json").Open()))
                {
                    var documents = JObject.Parse(manifest.ReadToEnd())["Documents"];
                    Assert.Equal(2, documents.Count());
                    Assert.All(documents, d => Assert.Single(d["Pages"]));
                }
            }
        }

        [Fact]
        public void AnUploadReportsItsProgressAndStopBatchStopsIt()
        {
            // Three pages of noise make a container of more than one 10 MB chunk.
            var batchName = BatchOfDocuments(StartedClientTests.MakeTiff(_client.Home, 3, 2200, 2000, noise: true));
            var firstChunk = new ManualResetEventSlim();
            var carryOn = new ManualResetEventSlim();
            _upload.OnChunk = name => { firstChunk.Set(); carryOn.Wait(TimeSpan.FromSeconds(60)); };

            Release(batchName, _port);
            Assert.True(firstChunk.Wait(TimeSpan.FromSeconds(120)));
            _client.Send(new GetBatchesUploadProgressCommand());
            Assert.Contains(_client.WaitFor(WebCaptureEvent.GetBatchesUploadProgressEvent)["BatchesUploadProgress"], p => (string)p["BatchName"] == batchName);
            _client.Send(new StopBatchCommand { BatchName = batchName });
            Thread.Sleep(2000);
            carryOn.Set();

            Assert.Null(_client.WaitFor(WebCaptureEvent.BatchReleasedEvent, 10));
            var uploaded = _upload.Batch(BatchUtility.GenerateGuidFromString(batchName, UserToken));
            Assert.True(uploaded.Received < uploaded.Size);
        }

        [Fact]
        public void AReleaseFailsWhenTheUploadAppIsDown()
        {
            var batchName = BatchOfDocuments(StartedClientTests.MakeTiff(_client.Home, 1, 400, 300));
            Release(batchName, FreePort());

            JObject status;
            do
            {
                status = _client.WaitFor(WebCaptureEvent.BatchStatusChangedEvent, 60);
            }
            while (status != null && (int)status["Batch"]["Status"] != (int)BatchStatus.Error);
            Assert.NotNull(status);
        }
    }
}
