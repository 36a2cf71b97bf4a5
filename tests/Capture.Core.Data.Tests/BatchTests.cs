using System;
using System.IO;
using System.Linq;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.Import;
using Capture.Core.Data.WorkItems;
using Xunit;

namespace Capture.Core.Data.Tests
{
    public class BatchTests
    {
        [Fact]
        public void DocumentsPagesFilesAndMetadataAreEditedAndEachSavedVersionIsReadBack()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                var first = DocumentLogic.Add(cluster, batch, null, null, null, null, null, null).Payload;
                var page = PageLogic.Add(cluster, first, null, null).Payload;
                PageLogic.Add(cluster, first, null, null);
                PageFileLogic.Add(cluster, page, PageFileType.Raw, "tif", null, null, new MemoryStream(new byte[] { 1, 2, 3 }));
                BatchMetadataLogic.Set(cluster, batch, null, "Index", "Customer", "42");
                Assert.False(BatchLogic.Save(cluster, batch).HasErrors());
                Assert.False(BatchLogic.Save(cluster, batch, true).HasErrors());

                first = batch.Documents[0];
                var second = DocumentLogic.Copy(cluster, batch, first, null, 1, null, batch).Payload;
                PageMetadataLogic.Set(cluster, second.Pages[0], "Index", "Side", "Back");
                Assert.False(first.Pages[0].Metadata.ContainsKey("Index"));
                PageLogic.Move(cluster, first, first.Pages[0], 1);
                PageLogic.Remove(cluster, second, second.Pages.First());
                Assert.False(BatchLogic.Save(cluster, batch).HasErrors());

                var versions = BatchLogic.Get(cluster, batch.Id, allVersions: new System.Management.Automation.SwitchParameter(true)).Payload;
                Assert.Equal(new[] { 1, 2 }, versions.Select(b => b.Version));
                Assert.Single(versions[0].Documents);
                var latest = BatchLogic.Get(cluster, batch.Id).Payload.Single();
                Assert.Equal("42", latest.Metadata["Index"]["Customer"]);
                Assert.Equal(new[] { 2, 1 }, latest.Documents.Select(d => d.Pages.Count));
                Assert.Equal(page.Id, latest.Documents[0].Pages[1].Id);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(latest.Documents[0].Pages[1].PageFiles.Single().FullPath()));
            }
        }
    
        [Fact]
        public void ABatchExportedToAPortableBatchIsImportedAsANewBatchWithItsDocumentsPagesFilesAndMetadata()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                var page = PageLogic.Add(cluster, DocumentLogic.Add(cluster, batch, null, null, null, null, null, null).Payload, null, null).Payload;
                PageFileLogic.Add(cluster, page, PageFileType.Raw, "tif", null, null, new MemoryStream(new byte[] { 1, 2, 3 }));
                BatchMetadataLogic.Set(cluster, batch, null, "Index", "Customer", "42");
                BatchLogic.Save(cluster, batch);

                var file = Path.Combine(workflow.Folder, "batch.klpb");
                Assert.True(BatchLogic.Export(cluster, batch, file, null).Payload);
                Guid importedId;
                CS5Batch.Import(out importedId, cluster, file, Guid.NewGuid());

                var imported = BatchLogic.Get(cluster, importedId).Payload.Single();
                Assert.Equal("Batch 1", imported.Name);
                Assert.Equal("42", imported.Metadata["Index"]["Customer"]);
                var pageFile = imported.Documents.Single().Pages.Single().PageFiles.Single();
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(pageFile.FullPath()));
            }
        }
    
        [Fact]
        public void DocumentAndPageFilesAndMetadataAreAddedReadAndRemoved()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                var document = DocumentLogic.Add(cluster, batch, null, null, null, null, null, null).Payload;
                var file = DocumentFileLogic.Add(cluster, document, DocumentFileType.OCR, null, new MemoryStream(new byte[] { 7 }), "text", ".txt").Payload;
                Assert.Equal(".txt", file.Extension);
                var page = PageLogic.Add(cluster, document, null, null).Payload;
                // Moved without a new location, a page goes to the end of its document and a document to the end of its batch.
                Assert.False(PageLogic.Move(cluster, document, page, null).HasErrors());
                Assert.False(DocumentLogic.Move(cluster, batch, document, null, null).HasErrors());
                var pageFile = PageFileLogic.Add(cluster, page, PageFileType.Raw, "tif", null, null, new MemoryStream(new byte[] { 1, 2 })).Payload;
                DocumentMetadataLogic.Set(cluster, document, "Index", "Type", "Invoice");
                PageMetadataLogic.Set(cluster, page, "Index", "Side", "Front");

                using (var read = new MemoryStream())
                {
                    PageFileLogic.Read(cluster, pageFile, Api.WorkItems.StreamType.MemoryStream).Payload.CopyTo(read);
                    Assert.Equal(new byte[] { 1, 2 }, read.ToArray());
                }
                Assert.Equal(file.Id, DocumentFileLogic.Get(cluster, document, DocumentFileType.OCR).Payload.Single().Id);
                Assert.Equal("Invoice", DocumentMetadataLogic.Get(cluster, document, "Index", "Type").Payload["Index"]["Type"]);
                Assert.Equal("Front", PageMetadataLogic.Get(cluster, page, "Index", "Side").Payload["Index"]["Side"]);

                DocumentFileLogic.Remove(cluster, document, file);
                PageFileLogic.Remove(cluster, page, pageFile);
                DocumentMetadataLogic.Remove(cluster, document, "Index", "Type");
                Assert.Empty(DocumentFileLogic.Get(cluster, document, null).Payload);
                Assert.Empty(PageFileLogic.Get(cluster, page).Payload);
                Assert.Empty(DocumentMetadataLogic.Get(cluster, document, "Index", "Type").Payload);
            }
        }
    
        [Fact]
        public void APurgedBatchLeavesNeitherItsFilesNorItsQueueEntryNorItsStructure()
        {
            using (var workflow = new Workflow())
            {
                var cluster = workflow.Cluster;
                var batch = BatchLogic.New(cluster, null, workflow.Process.Id, "Batch 1", 60).Payload;
                var page = PageLogic.Add(cluster, DocumentLogic.Add(cluster, batch, null, null, null, null, null, null).Payload, null, null).Payload;
                var pageFile = PageFileLogic.Add(cluster, page, PageFileType.Raw, "tif", null, null, new MemoryStream(new byte[] { 1 })).Payload;
                BatchLogic.Save(cluster, batch);

                Assert.True(BatchLogic.PurgeBatch(cluster, batch).Payload);
                Assert.False(Directory.Exists(pageFile.Location));
                Assert.Empty(Capture.Core.DataLayer.WorkQueueLogic.Search(cluster, itemId: batch.Id).Payload);
                Assert.Empty(BatchLogic.Get(cluster, batch.Id).Payload);
            }
        }
    }
}
