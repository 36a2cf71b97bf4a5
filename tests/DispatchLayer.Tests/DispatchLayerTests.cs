using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Batch.MAH.Domain.Projections;
using Batch.MAH.Domain.Services;
using CYRIRIO.SystemsLayer;
using DispatchLayer.Contracts;
using DispatchLayer.Contracts.Services;
using DispatchLayer.IOC;
using EVVIVO.Logging.Multicast.MsSQLiteProvider;
using EVVIVO.Pas.Ocr.Contracts;
using K4os.Hash.xxHash;
using MAH.Systems.Binary.Strategies.Hash;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DispatchLayer.Tests
{
    public class DispatchLayerTests : IDispatchLayerSettings
    {
        public string CacheLocation { get; } = Path.Combine(Path.GetTempPath(), "dispatchtests-" + Guid.NewGuid());

        // Wired as the client's ServicesModule wires it.
        private IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new TestLogger()).As<EVVIVO.Logging.Contracts.ILogger>();
            builder.Register(c => new MsLoggerProviderInterop(LogLevel.Warning, c.Resolve<EVVIVO.Logging.Contracts.ILogger>())).AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.Register(c => new NamedReaderWriterLocker(c.Resolve<ILoggerProvider>().CreateLogger("test"), null)).AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.Register(c => new DispatchLayerSession(this, null, c.Resolve<ILoggerProvider>(), c.Resolve<INamedReaderWriterLocker>(), null)).AsSelf().SingleInstance();
            builder.RegisterModule<DispatchLayerModule>();
            return builder.Build();
        }

        private static List<BatchMetadataParameterValue> Meta(string bucket, string key, string value)
        {
            return new List<BatchMetadataParameterValue> { new BatchMetadataParameterValue { Bucket = bucket, Key = key, Value = value } };
        }

        [Fact]
        public async Task ABatchIsPackedIntoOneContainerAndRemoved()
        {
            var container = BuildContainer();
            // the client's image store takes the same locker through its own interface
            Assert.Same(container.Resolve<INamedReaderWriterLocker>(), container.Resolve<WebCapture.Contracts.INamedReaderWriterLocker>());
            var batchService = container.Resolve<IDispatchLayerBatchService>();
            var batchId = Guid.NewGuid();
            var documentId = Guid.NewGuid();
            var pageId = Guid.NewGuid();
            var documentBytes = new byte[] { 1, 2, 3 };
            var pageBytes = new byte[] { 4, 5, 6, 7 };

            var token = await container.Resolve<IDispatchLayerLockService>().CreateBatch(batchId, "Batch 1");
            await batchService.UpsertBatchMetadata(token, Meta("General", "DocTypeId", "old"));
            await batchService.UpsertBatchMetadata(token, Meta("General", "DocTypeId", "invoice"));
            await batchService.AddDocument(token, documentId);
            await batchService.UpsertDocumentMetadata(token, documentId, Meta("Index", "PageCount", "1"));
            var documentStream = await batchService.MakeStreamAvailableToBatch(token, new MemoryStream(documentBytes));
            await batchService.AddDocumentFile_ByStream(token, documentStream.StreamId, documentId, Guid.NewGuid(), DocumentFileType.Original, null, null, null);
            await batchService.AddPage(token, documentId, pageId);
            var pageStream = await batchService.MakeStreamAvailableToBatch(token, new MemoryStream(pageBytes));
            await batchService.AddPageFile_ByStream(token, documentId, pageId, pageStream.StreamId, Guid.NewGuid(), 1, PageFileType.Original, null, null, null);

            var batchContainer = await container.Resolve<IDispatchLayerContainerService>().GetBatchStream(token);
            using (var zip = new ZipArchive(await container.Resolve<IDispatchLayerStreamService>().GetStream(batchContainer)))
            {
                var manifest = JObject.Parse(new StreamReader(zip.GetEntry("batch.json").Open()).ReadToEnd());
                Assert.Equal("Batch 1", (string)manifest["Name"]);
                Assert.Equal("invoice", (string)manifest["Metadata"].Single()["Value"]);
                var document = manifest["Documents"].Single();
                Assert.Equal("1", (string)document["Metadata"].Single()["Value"]);
                Assert.Equal(pageId, (Guid)document["Pages"].Single()["PageId"]);

                Func<JToken, byte[]> read = file =>
                {
                    var bytes = new MemoryStream();
                    zip.GetEntry((string)file["Entry"]).Open().CopyTo(bytes);
                    return bytes.ToArray();
                };
                Assert.Equal(documentBytes, read(document["Files"].Single()));
                Assert.Equal(pageBytes, read(document["Pages"].Single()["Files"].Single()));
            }
            Assert.Contains(batchId + ".batch", File.ReadAllText(Path.Combine(CacheLocation, batchId + ".info")));

            Assert.True(await batchService.RemoveBatch(token));
            Assert.Empty(Directory.GetFileSystemEntries(CacheLocation));
            Assert.False(await batchService.RemoveBatch(token));
        }

        [Fact]
        public void TheHashCoversTheWholeStreamAndLeavesItAtTheStart()
        {
            var bytes = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();
            var stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);

            var hash = new XXHashBinaryStrategy().ComputeHash(stream);

            Assert.Equal(0, stream.Position);
            Assert.Equal(XXH64.DigestOf(bytes, 0, bytes.Length).ToString("x16"), hash);
        }
    }
}
