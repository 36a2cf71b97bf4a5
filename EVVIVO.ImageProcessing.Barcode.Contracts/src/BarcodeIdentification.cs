using System.Collections.Generic;
using System.Drawing;

namespace EVVIVO.ImageProcessing.Barcode.Contracts
{
    public class BarcodeIdentification
    {
        public Rectangle FieldRectangle { get; set; }
        public ReadDirection ReadDirection { get; set; }
        public int SequenceNumber { get; set; }
        public List<BarcodeSymbology> Symbology { get; set; }
        public string ValueRegex { get; set; }
    }
}
