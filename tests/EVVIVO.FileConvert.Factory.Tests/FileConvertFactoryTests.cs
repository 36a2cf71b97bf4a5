using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FileConvert.GDIFileConvert;
using EVVIVO.FileConvert.LibtiffFileConvert;
using Xunit;

namespace EVVIVO.FileConvert.Factory.Tests
{
    public class FileConvertFactoryTests
    {
        private static MemoryStream MakeImage(ImageFormat format)
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(40, 20))
            {
                bitmap.Save(stream, format);
            }
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void ATiffGoesToTheLibtiffConverter()
        {
            using (var converter = new FileConvertFactory().CreateConverter(MakeImage(ImageFormat.Tiff), FileType.Tiff))
            {
                Assert.IsType<LibtiffFileConverter>(converter);
                Assert.Equal(1, converter.GetPageCount());
            }
        }

        [Fact]
        public void APngFileBecomesOnePageWrittenAsTiffByDefault()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            File.WriteAllBytes(path, MakeImage(ImageFormat.Png).ToArray());
            try
            {
                using (var converter = new FileConvertFactory().CreateConverter(path))
                {
                    Assert.IsType<GDIFileConverter>(converter);
                    Assert.Equal(1, converter.GetPageCount());

                    var output = new MemoryStream();
                    converter.ExtractPageAsImage(output, 0, 20, null);
                    using (var page = new Bitmap(output))
                    {
                        Assert.Equal(ImageFormat.Tiff, page.RawFormat);
                        Assert.Equal(new Size(20, 10), page.Size);
                    }
                    converter.CloseStream();
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnUnsupportedTypeIsRefusedAndItsStreamClosed()
        {
            var stream = new MemoryStream();
            Assert.Throws<NotSupportedException>(() => new FileConvertFactory().CreateConverter(stream, FileType.Xps));
            Assert.False(stream.CanRead);
        }

        [Fact]
        public void ADocStopsAtTheLicenceCheck()
        {
            // The licence resource is not shipped, so the DOC converter fails where it loads the licence.
            Assert.Throws<MissingManifestResourceException>(() => new FileConvertFactory().CreateConverter(new MemoryStream(), FileType.Doc));
        }
    }
}
