using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using EVVIVO.Pas.Ocr.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using Newtonsoft.Json;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using Xunit;

namespace WebCapture.Persistence.SQLite.Tests
{
    public class StoreTests : IImageSQLiteConfig, IBatchSQLiteConfig, ISettingsSQLiteConfig, IDocumentFileSQLiteConfig
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "storetests-" + Guid.NewGuid());

        public string ImageRelativeFileName => Path.Combine(_folder, "images.db");
        public string BatchRelativeFileName => Path.Combine(_folder, "batches.db");
        public string DocumentFileRelativeFileName => BatchRelativeFileName;
        public string SettingsRelativeFileName => Path.Combine(_folder, "settings.db");

        private class MemoryImage : IImage
        {
            public byte[] Bytes;
            public Stream GetStream() => new MemoryStream(Bytes);
            public Guid ImageUUID { get; } = Guid.NewGuid();
            public bool Exists() => true;
        }

        [Fact]
        public void ABatchIsReadBackWithItsDocumentsAndProfile()
        {
            var page = new PageImage { PageImageId = Guid.NewGuid(), PageOrder = 1 };
            var batch = new Batch
            {
                Status = BatchStatus.Uploading,
                Documents = new List<Document> { new Document { DocumentId = Guid.NewGuid(), Pages = { page } }, new Document { DocumentId = Guid.NewGuid() } },
                Profile = new ScanProfile { Id = Guid.NewGuid(), Name = "Invoices", SeparationSettings = new SeparationSettings { Type = SeparationType.BlankPage } }
            };
            Assert.True(new BatchCache(this, new TestLogger()).Store(batch));

            var read = new BatchCache(this, new TestLogger()).GetBatches().Single();

            Assert.Equal(batch.BatchName, read.BatchName);
            Assert.Equal(BatchStatus.Uploading, read.Status);
            Assert.Equal(batch.Documents.Select(d => d.DocumentId), read.Documents.Select(d => d.DocumentId));
            Assert.Equal(page.PageImageId, read.Documents[0].Pages.Single().PageImageId);
            Assert.Equal("Invoices", read.Profile.Name);
            Assert.Equal(SeparationType.BlankPage, read.Profile.SeparationSettings.Type);
        }

        [Fact]
        public void ASettingRoundTripsAndOldScanOptionsBecomeSeparationSettings()
        {
            var settings = new SettingsCache(this, new TestLogger());
            settings.Store("ScanOptions", "{\"BlankPageBytesThreshold\":1200}");
            settings.Store("origin", "https://a.example");
            Assert.Equal("https://a.example", settings.GetSetting("origin"));

            var upgraded = JsonConvert.DeserializeObject<SeparationSettings>(new SettingsCache(this, new TestLogger()).GetSetting("SeparationSettings"));
            Assert.Equal(SeparationType.BlankPage, upgraded.Type);
            Assert.Contains("1200", upgraded.Settings);
        }

        [Fact]
        public void AThumbnailIsStoredAndPurged()
        {
            var thumbnails = new ThumbnailCache(this, new TestLogger());
            var image = new MemoryImage { Bytes = new byte[] { 1, 2, 3 } };
            thumbnails.Store(image);

            var stored = thumbnails.Retrieve(image.ImageUUID);
            Assert.True(stored.Exists());
            Assert.Equal(image.Bytes, ((MemoryStream)stored.GetStream()).ToArray());

            Assert.True(thumbnails.Purge(image.ImageUUID));
            Assert.False(thumbnails.Retrieve(image.ImageUUID).Exists());
        }

        [Fact]
        public void AnOlderBatchTableGetsItsNewColumnsOnStart()
        {
            Directory.CreateDirectory(_folder);
            var documentFile = Guid.NewGuid();
            using (var connection = new SQLiteConnection("Data Source=" + BatchRelativeFileName + ";"))
            {
                connection.Open();
                var command = new SQLiteCommand("CREATE TABLE Batches ([BatchName] TEXT PRIMARY KEY, [Documents] TEXT, [CreationDate] TEXT); " +
                                  "INSERT INTO Batches VALUES ('old', '[]', ''); " +
                                  "CREATE TABLE DocumentFiles ([DocumentFileUUID] varchar(36) PRIMARY KEY, [DocumentFile] BLOB); " +
                                  "INSERT INTO DocumentFiles VALUES (@documentFile, x'2A');", connection);
                command.Parameters.AddWithValue("@documentFile", documentFile.ToString());
                command.ExecuteNonQuery();
            }

            // The document files' table, which shares the file, is brought up to date first.
            var documentFiles = new DocumentFileCache(this, new TestLogger());
            Assert.Equal(".tiff", documentFiles.Retrieve(documentFile).FileType);
            new BatchCache(this, new TestLogger());
            var cache = new BatchCache(this, new TestLogger());

            Assert.Equal(BatchStatus.InProgress, cache.GetBatches().Single().Status);
            Assert.True(cache.Store(new Batch { BatchName = "new", Status = BatchStatus.Error, Profile = new ScanProfile { Name = "p" } }));
            Assert.Equal("p", cache.GetBatches().Single(b => b.BatchName == "new").Profile.Name);
        }
    }
}
