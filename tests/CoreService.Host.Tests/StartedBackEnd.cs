using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml.Linq;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Tests;
using EVVIVO.Portability.Batch;
using EVVIVO.Portability.Contracts;
using Xunit;
using Batch = Capture.Core.Data.Api.WorkItems.Batch;

namespace CoreService.Host.Tests
{
    [CollectionDefinition("Back end")]
    public class BackEnd : ICollectionFixture<StartedBackEnd>
    {
    }

    /// <summary>
    /// The back end started as its README says, on its own core database and port, and set up through its own operations
    /// for batches: a role, an action and a manual step definition, the "Entry Process" workflow of the two that uploads enter, a cache database made from its
    /// package, a cache folder and the service endpoints of this machine.
    /// </summary>
    public class StartedBackEnd : IDisposable
    {
        public const string Token = "user-a";
        private readonly Process _process;
        private readonly int _port;

        public StartedBackEnd()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var folder = Path.GetDirectoryName(typeof(StartedBackEnd).Assembly.Location);
            var configFile = Path.Combine(folder, "CoreService.Host.exe.config");
            var config = XDocument.Load(configFile);
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "Database").SetAttributeValue("value", Database.Name);
            foreach (var address in config.Descendants("add").Where(a => a.Attribute("baseAddress") != null))
            {
                address.SetAttributeValue("baseAddress", new UriBuilder((string)address.Attribute("baseAddress")) { Port = _port }.Uri.ToString());
            }
            config.Save(configFile);

            _process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "CoreService.Host.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            });
            var output = new BlockingCollection<string>();
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) output.Add(e.Data); };
            _process.BeginOutputReadLine();
            for (var listening = 0; listening < 4;)
            {
                Assert.True(output.TryTake(out var line, TimeSpan.FromSeconds(60)), "the back end did not start");
                listening += line.StartsWith("Listening on") ? 1 : 0;
            }

            Service = Channel<ICoreService>("CoreService");
            var role = Service.AddRole(1, 10, "Scanner", 1).Data;
            StepDefinition = Service.AddStepDefinitionSerializedParameter(null, 1, "Classify", ActivityScope.Action, ActivityType.Action, null, true, role.Id, "", "", "", null).Data;
            ManualDefinition = Service.AddStepDefinitionSerializedParameter(null, 1, "Verify", ActivityScope.Action, ActivityType.Manual, null, true, role.Id, "", "", "", null).Data;
            var workflow = Service.AddWorkflow(null, null, "Entry Process", WorkItemType.Batch).Data;
            ManualStep = Service.AddActivityById(workflow.Id, null, null, null, 0, ManualDefinition.Id, "", "", null, "").Data;
            Step = Service.AddActivityById(workflow.Id, null, ManualStep.Id, null, 0, StepDefinition.Id, "", "", null, "").Data;
            Service.SetWorkflowById(workflow.Id, Step.Id, null);
            var cacheDatabase = Service.NewCacheDatabaseAtomicValues(Database.Name + "_cache", "localhost", null, "3306", "capture", "capture",
                Path.Combine(CoreDatabase.Packages, "CacheDatabase.dacpac"), null).Data;
            Service.AddCacheDatabase(cacheDatabase, null, null, null, null, null, null, null);
            Service.AddCachePathExplicitCredentials("Cache", Path.Combine(Database.Folder, "cache"), "yyyy\\MM", true, 1, null, null, null);
            var upload = Path.Combine(Database.Folder, "upload");
            Directory.CreateDirectory(upload);
            foreach (var machine in new[] { Capture.Core.Utility.Machine.GetFQMachine(), Environment.MachineName }.Distinct())
            {
                Service.AddServiceEndpointExplicit(machine, "CoreService", upload);
            }
        }

        public CoreDatabase Database { get; } = new CoreDatabase();

        public ICoreService Service { get; }

        public Capture.Core.Data.Api.Configuration.ActivityDefinition StepDefinition { get; }

        public Capture.Core.Data.Api.Configuration.ActivityDefinition ManualDefinition { get; }

        public Capture.Core.Data.Api.Configuration.Activity Step { get; }

        public Capture.Core.Data.Api.Configuration.Activity ManualStep { get; }

        /// <summary>
        /// A client of the service at that path, whose channel under Mono knows the operations' types as the host's does.
        /// </summary>
        public T Channel<T>(string path)
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            var factory = new ChannelFactory<T>(binding, new EndpointAddress("http://127.0.0.1:" + _port + "/" + path));
            MonoKnownTypes.ApplyTo(factory.Endpoint);
            return factory.CreateChannel();
        }

        /// <summary>
        /// A portable batch of that name with one document of the pages given, each a file of those bytes.
        /// </summary>
        public byte[] PortableBatch(string name, params byte[][] pages)
        {
            var file = Path.Combine(Database.Folder, Guid.NewGuid() + ".klpb");
            using (var batch = new PortableBatch(file))
            {
                batch.Name = name;
                var document = batch.Documents.Add();
                foreach (var bytes in pages)
                {
                    var page = Path.Combine(Database.Folder, Guid.NewGuid() + ".tif");
                    File.WriteAllBytes(page, bytes);
                    document.Pages.Add().Files.Add(page, PageFileType.Source);
                }
                batch.Save();
            }
            return File.ReadAllBytes(file);
        }

        /// <summary>
        /// Uploads the container in two chunks, as the client does; the response of the last.
        /// </summary>
        public BatchUploadResponse Upload(byte[] container, string md5 = null)
        {
            var upload = Channel<ICoreServiceMTOM>("CoreServiceMTOM");
            md5 = md5 ?? Convert.ToBase64String(MD5.Create().ComputeHash(container));
            var half = container.Length / 2;
            var first = upload.UploadBatch(new BatchUploadRequest(container.Take(half).ToArray(), md5));
            return upload.UploadBatch(new BatchUploadRequest(container.Skip(half).ToArray(), md5) { CompletesUpload = true, AppendName = first.AppendName });
        }

        /// <summary>
        /// A batch of that name entered by an upload, locked to the test's user.
        /// </summary>
        public Batch NewBatch(string name, params byte[][] pages)
        {
            Assert.True(Upload(PortableBatch(name, pages.Length == 0 ? new[] { new byte[] { 1 } } : pages)).Success);
            var all = Service.GetBatches();
            var id = all.Data.Single(b => b.Name == name).Id;
            Assert.Equal(0, (int)Service.LockBatch(id, false, Token).State);
            return Service.GetBatch(id, Token).Data;
        }

        /// <summary>
        /// The work queue's entry of that item.
        /// </summary>
        public Capture.Core.DataLayer.WorkQueue QueueEntry(Guid itemId)
        {
            return Service.SearchWorkQueue(null, null, null, null, null, null, null, null, null, null, itemId,
                null, null, null, null, null, null, null, null, null, null, null, null, null).Data.Single();
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
            Database.Dispose();
        }
    }
}
