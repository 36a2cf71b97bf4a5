using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Drarivan.BarcodeXpressSdk;
using Drarivan.ImagXpressSdk;
using Xunit;

namespace EVVIVO.Drarivan.Tests
{
    // The licence keys are absent and the stand-in engines refuse every licence: the helper hands out
    // the SDK objects, and their first real use fails with the SDK's own licence error.
    public class DrarivanHelperTests
    {
        [Fact]
        public void BarcodeReaderRefusesToAnalyzeWithoutLicence()
        {
            using (var barcodeXpress = DrarivanHelper.GetBarcodeXpress())
            using (var page = new Bitmap(16, 16, PixelFormat.Format24bppRgb))
            {
                var error = Assert.Throws<InvalidLicenseException>(() => barcodeXpress.reader.Analyze(page));
                Assert.Equal(9011, error.ErrorNumber);
            }
        }

        [Fact]
        public void ImagingRefusesToLoadWithoutLicence()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            try
            {
                using (var page = new Bitmap(16, 16, PixelFormat.Format24bppRgb))
                    page.Save(file, ImageFormat.Png);
                using (var imagXpress = DrarivanHelper.GetImageXpress())
                {
                    var error = Assert.Throws<ImageXException>(() => ImageX.FromFile(imagXpress, file));
                    Assert.Equal(global::Drarivan.ImagXpressSdk.Result.ErrorInvalidLicense, error.Result);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
