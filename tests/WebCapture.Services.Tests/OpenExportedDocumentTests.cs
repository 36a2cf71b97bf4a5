using System;
using System.IO;
using WebCapture.Contracts.Commands;
using WebCapture.Services.Handlers;
using Xunit;

namespace WebCapture.Services.Tests
{
    public class OpenExportedDocumentTests
    {
        [Fact]
        public void ADocumentNotExportedOpensTheDownloadsFolder()
        {
            var client = new TestClient();
            var batch = client.BatchProcessor.AddBatch(null);
            var document = client.BatchProcessor.PushDocument(batch.BatchName, Guid.NewGuid());
            var handler = new OpenExportedDocumentTypedCommandHandler(client.BatchProcessor, client.ImageStore, null, client.ThumbnailCache, null, client, client, client.Logger);

            handler.HandleCommandAsync(new OpenExportedDocumentCommand { BatchName = batch.BatchName, DocumentId = document.DocumentId, OpenFile = true }).Wait();

            var downloads = Path.Combine(client.ScanDirectory, "Downloads");
            Assert.True(Directory.Exists(downloads));
            Assert.Empty(Directory.GetFileSystemEntries(downloads));
        }
    }
}
