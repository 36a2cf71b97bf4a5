using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVVIVO.Portability.Contracts;
using Xunit;

namespace EVVIVO.Portability.Batch.Tests
{
    public class PortableBatchTests
    {
        private static byte[] ReadAll(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [Fact]
        public void ASavedBatchReopensWithItsDocumentsPagesFilesAndMetadata()
        {
            var folder = Path.Combine(Path.GetTempPath(), "portabletests-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            var documentPath = Path.Combine(folder, "letter.pdf");
            var pagePath = Path.Combine(folder, "page1.tif");
            File.WriteAllBytes(documentPath, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(pagePath, new byte[] { 4, 5, 6, 7 });
            var batchPath = Path.Combine(folder, "batch.klpb");

            var portableBatch = new PortableBatch(batchPath);
            portableBatch.Name = "Batch 1";
            portableBatch.SetMetadata("General", "DocTypeId", "old");
            portableBatch.SetMetadata("General", "DocTypeId", "invoice");
            var portableDocument = portableBatch.Documents.Add();
            portableDocument.SetMetadata("Index", "PageCount", "1");
            portableDocument.Files.Add(documentPath, DocumentFileType.Original);
            var portablePage = portableDocument.Pages.Add();
            portablePage.Files.Add(pagePath, PageFileType.Original);
            portablePage.Metadata.Add("System", new Dictionary<string, string> { { "CS5IsSinglePageTiff", "true" } });
            portableBatch.Save();
            portableBatch.Dispose();

            using (var reopened = new PortableBatch(batchPath))
            {
                Assert.Equal("Batch 1", reopened.Name);
                Assert.Equal("invoice", reopened.GetMetadata("General", "DocTypeId"));
                var document = reopened.Documents.Single();
                Assert.Equal("1", document.Metadata["Index"]["PageCount"]);
                var documentFile = document.Files.Single();
                Assert.Equal("letter.pdf", documentFile.Name);
                Assert.Equal(DocumentFileType.Original, documentFile.Type);
                Assert.Equal(new byte[] { 1, 2, 3 }, ReadAll(documentFile.FileStream));
                var page = document.Pages.Single();
                Assert.Equal("true", page.Metadata["System"]["CS5IsSinglePageTiff"]);
                var pageFile = page.Files.Single();
                Assert.Equal("page1.tif", pageFile.Name);
                Assert.Equal(new byte[] { 4, 5, 6, 7 }, ReadAll(pageFile.FileStream));
            }
            Directory.Delete(folder, true);
        }
    }
}
