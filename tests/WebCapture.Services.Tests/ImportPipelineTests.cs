using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Events;
using WebCapture.Host;
using WebCapture.Services.Handlers;
using Xunit;

namespace WebCapture.Services.Tests
{
    public class ImportPipelineTests
    {
        private static List<int> ImportWithSeparation(TestClient client, string file, SeparationType type, string settings, bool imports = true)
        {
            var batch = client.BatchProcessor.AddBatch(null);
            client.FilesToPick.Add(file);
            var handler = new ImportFileTypedCommandHandler(client, client.ImageStore, null, client.ThumbnailCache, client, client.Processor, client.BatchProcessor,
                new BarcodeDetector(client.Logger, 1), new ScanProfileProcessor(client.BatchProcessor), client.Logger, client, new[] { new FileConvertImporter() });

            var imported = handler.HandleCommandAsync(new ImportFileCommand
            {
                BatchName = batch.BatchName,
                BlockedFileExtensions = new List<string> { "exe" },
                SeparationSettings = new SeparationSettings { Type = type, Settings = settings },
                PopulationSettings = new PopulationSettings { Type = PopulationType.None },
                PageRemovalSettings = new PageRemovalSettings { Type = PageRemovalType.None },
                InstanceId = Guid.NewGuid()
            });

            Assert.True(imported.Wait(TimeSpan.FromSeconds(60)));
            Assert.Equal(imports, imported.Result);
            Assert.Contains(client.Events, e => imports ? e is ImportCompletedEvent : e is ImportFailedEvent);
            Assert.True(SpinWait.SpinUntil(() => { lock (client.Events) return client.Events.Any(e => e is CurrentWorkingBatchEvent); }, TimeSpan.FromSeconds(60)));
            return client.BatchProcessor.GetBatch(batch.BatchName).Documents.Select(d => d.Pages.Count).ToList();
        }

        [Fact]
        public void APageCountRuleStartsADocumentEveryTwoPages()
        {
            var client = new TestClient();
            var pagesPerDocument = ImportWithSeparation(client, client.MakeTiff(false, false, false, false, false), SeparationType.PageCount, "{\"PagesPerDocument\":2}");

            Assert.Equal(new[] { 2, 2, 1 }, pagesPerDocument);
            Assert.Equal(5, client.Events.OfType<ImageScannedEvent>().Count());
        }

        [Fact]
        public void ABlankPageSeparatesDocumentsAndIsDropped()
        {
            var client = new TestClient();
            var pagesPerDocument = ImportWithSeparation(client, client.MakeTiff(false, false, true, false, false), SeparationType.BlankPage, "{\"BlankPageBytesThreshold\":5000}");

            Assert.Equal(new[] { 2, 2 }, pagesPerDocument);
            Assert.Equal(4, System.IO.Directory.GetFiles(client.ScanDirectory, "*.tiff").Length);
        }

        [Fact]
        public void AFailedImportAddsNoDocument()
        {
            var client = new TestClient();
            var file = System.IO.Path.Combine(client.BaseStorageDirectory, "letter.docx");
            System.IO.File.WriteAllText(file, "");

            Assert.Empty(ImportWithSeparation(client, file, SeparationType.None, null, imports: false));
        }
    }
}
