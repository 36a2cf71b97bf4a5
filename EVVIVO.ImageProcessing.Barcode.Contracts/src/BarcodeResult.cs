using System.Drawing;

namespace EVVIVO.ImageProcessing.Barcode.Contracts
{
    public class BarcodeResult
    {
        public Rectangle Location { get; set; }
        public BarcodeSymbology Type { get; set; }
        public bool ValidCheckSum { get; set; }
        public string Value { get; set; }
        public int Sequence { get; set; }
    }
}
