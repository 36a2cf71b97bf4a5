using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using EVVIVO.Pas.Ocr.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using Xunit;

namespace WebCapture.Services.Tests
{
    public class BarcodeFilterTests
    {
        private readonly string _page = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        private readonly BarcodeDetector _detector = new BarcodeDetector(new TestLogger(), 1);

        public BarcodeFilterTests()
        {
            using (var bitmap = new Bitmap(1000, 1000))
            {
                bitmap.Save(_page, ImageFormat.Png);
            }
        }

        private static BarcodeResult Result(BarcodeSymbology type, int y, string value) =>
            new BarcodeResult { Type = type, Value = value, Location = new Rectangle(100, y, 200, 50) };

        private List<string> Detect(List<BarcodeResult> results, int page, params BarcodeDetectionConfiguration[] configurations)
        {
            var found = _detector.FilterBarcodeResults(results, _page, new BarcodeDetectionConfigurations { Configurations = configurations.ToList() }, page);
            return found.Select(d => d.Name + "=" + d.Value).ToList();
        }

        [Fact]
        public void BarcodesAreMatchedByTypeZoneAndPage()
        {
            var results = new List<BarcodeResult> { Result(BarcodeSymbology.QR, 100, "top"), Result(BarcodeSymbology.Code39, 800, "bottom") };

            Assert.Equal(new[] { "qr=top", "code39=bottom", "any=top" }, Detect(results, 1,
                new BarcodeDetectionConfiguration { BarcodeName = "qr", Type = BarcodeType.QRcode, Location = LocationType.TopHalf, OrderNumber = 1 },
                new BarcodeDetectionConfiguration { BarcodeName = "qr in the bottom half", Type = BarcodeType.QRcode, Location = LocationType.BottomHalf, OrderNumber = 1 },
                new BarcodeDetectionConfiguration { BarcodeName = "code39", Type = BarcodeType.Code3of9, Location = LocationType.FullPage, OrderNumber = 1 },
                new BarcodeDetectionConfiguration { BarcodeName = "any", Type = BarcodeType.All, Location = LocationType.FullPage, OrderNumber = 1 },
                new BarcodeDetectionConfiguration { BarcodeName = "page 2 only", Type = BarcodeType.All, Location = LocationType.FullPage, OrderNumber = 1, PageNumber = 2 }));
        }

        [Fact]
        public void BarcodesArePickedByDirectionOrderAndPattern()
        {
            var results = new List<BarcodeResult> { Result(BarcodeSymbology.Code128, 500, "B2"), Result(BarcodeSymbology.Code128, 900, "C3"), Result(BarcodeSymbology.Code128, 100, "A1") };

            Assert.Equal(new[] { "last=C3", "second=B2", "pattern=B2" }, Detect(results, 1,
                new BarcodeDetectionConfiguration { BarcodeName = "last", Type = BarcodeType.Code128, Direction = Direction.BottomTop, OrderNumber = 1 },
                new BarcodeDetectionConfiguration { BarcodeName = "second", Type = BarcodeType.Code128, Direction = Direction.TopBottom, OrderNumber = 2 },
                new BarcodeDetectionConfiguration { BarcodeName = "fourth", Type = BarcodeType.Code128, Direction = Direction.TopBottom, OrderNumber = 4 },
                new BarcodeDetectionConfiguration { BarcodeName = "pattern", Type = BarcodeType.Code128, Value = "^B" }));
        }
    }
}
