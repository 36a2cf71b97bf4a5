using System;

namespace Drarivan.BarcodeXpressSdk
{
    /// <summary>
    /// The barcode writer of a BarcodeXpress component; the component creates it and disposes of it.
    /// </summary>
    public class Writer : IDisposable
    {
        private BarcodeXpress barcodeXpress;

        public Writer(BarcodeXpress barcodeXpress)
        {
            this.barcodeXpress = barcodeXpress;
        }

        public void Dispose()
        {
            barcodeXpress = null;
        }
    }
}
