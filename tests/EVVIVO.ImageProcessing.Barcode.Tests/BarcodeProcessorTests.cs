using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Drarivan.BarcodeXpressSdk;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using EVVIVO.ImageProcessing.Barcode.Drarivan;
using Xunit;

namespace EVVIVO.ImageProcessing.Barcode.Tests
{
    // The SDK's licence check refuses, so the filter and the symbology map are fed with results built here.
    public class BarcodeProcessorTests
    {
        private static BarcodeResult Barcode(string value, BarcodeSymbology type, int x, int y)
        {
            return new BarcodeResult { Value = value, Type = type, Location = new Rectangle(x, y, 100, 40) };
        }

        private static List<BarcodeResult> Filter(BarcodeIdentification identifier, params BarcodeResult[] barcodes)
        {
            return new BarcodeProcessor().FilterBarcodes(barcodes.ToList(), identifier).Payload;
        }

        [Fact]
        public void KeepsTheWantedSymbologiesInTheZoneNumberedInReadOrder()
        {
            var found = Filter(new BarcodeIdentification
                {
                    FieldRectangle = new Rectangle(0, 0, 1000, 500),
                    Symbology = new List<BarcodeSymbology> { BarcodeSymbology.Gs1_128, BarcodeSymbology.Code39Extended }
                },
                Barcode("low", BarcodeSymbology.Code39, 500, 300), Barcode("qr", BarcodeSymbology.QR, 0, 10),
                Barcode("outside", BarcodeSymbology.Code128, 0, 800), Barcode("high", BarcodeSymbology.Code128, 0, 100));

            Assert.Equal(new[] { "high", "low" }, found.Select(b => b.Value));
            Assert.Equal(new[] { 1, 2 }, found.Select(b => b.Sequence));
        }

        [Theory]
        [InlineData(ReadDirection.Forward, "top,middle,bottom")]
        [InlineData(ReadDirection.Backward, "bottom,middle,top")]
        [InlineData(ReadDirection.Left, "middle,bottom,top")]
        [InlineData(ReadDirection.Right, "top,bottom,middle")]
        public void OrdersByReadDirection(ReadDirection direction, string order)
        {
            var found = Filter(new BarcodeIdentification { ReadDirection = direction, Symbology = new List<BarcodeSymbology> { BarcodeSymbology.All } },
                Barcode("middle", BarcodeSymbology.QR, 0, 500), Barcode("top", BarcodeSymbology.EAN8, 800, 0),
                Barcode("bottom", BarcodeSymbology.Code128, 400, 900));

            Assert.Equal(order, string.Join(",", found.Select(b => b.Value)));
        }

        [Fact]
        public void SequenceNumberAndValuePatternPickByPositionInReadOrder()
        {
            var barcodes = new[] { Barcode("INV-2", BarcodeSymbology.QR, 0, 300), Barcode("DOC-1", BarcodeSymbology.QR, 0, 100),
                Barcode("INV-3", BarcodeSymbology.QR, 0, 500) };
            var all = new List<BarcodeSymbology> { BarcodeSymbology.QR };

            var second = Filter(new BarcodeIdentification { Symbology = all, SequenceNumber = 2 }, barcodes).Single();
            var invoices = Filter(new BarcodeIdentification { Symbology = all, ValueRegex = "^INV" }, barcodes);

            Assert.Equal("INV-2", second.Value);
            Assert.Equal(new[] { "INV-2:2", "INV-3:3" }, invoices.Select(b => b.Value + ":" + b.Sequence));
        }

        [Theory]
        [InlineData(BarcodeType.QRCodeBarcode, BarcodeSymbology.QR)]
        [InlineData(BarcodeType.AztecBarcode, BarcodeSymbology.AztecCode)]
        [InlineData(BarcodeType.Interleaved2of5Barcode, BarcodeSymbology.ITF)]
        [InlineData(BarcodeType.UPCABarcode, BarcodeSymbology.UPC)]
        [InlineData(BarcodeType.Code39ExtendedBarcode, BarcodeSymbology.Code39)]
        [InlineData(BarcodeType.Code128Barcode, BarcodeSymbology.Code128)]
        [InlineData(BarcodeType.Code93Barcode, BarcodeSymbology.NoValue)]
        public void SdkTypesMapToTheSymbologyOfTheSameName(BarcodeType sdkType, BarcodeSymbology symbology)
        {
            var map = typeof(DrarivanBarcodeProcessor).GetMethod("GetBarcodeType", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Equal(symbology, map.Invoke(new DrarivanBarcodeProcessor(), new object[] { sdkType }));
        }
    }
}
