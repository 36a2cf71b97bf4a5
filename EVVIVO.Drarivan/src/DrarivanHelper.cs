/*
 * Licenses barcode and imaging SDK objects with one shared solution identity and a separate OEM
 * key for each SDK. Each SDK has two methods: one creates and licenses a new instance, and one
 * licenses an instance the caller already built. Both apply the same three licensing calls in the
 * same order, and all values come from the static fields of DrarivanConstants.
 */
using Drarivan.BarcodeXpressSdk;
using Drarivan.ImagXpressSdk;

namespace EVVIVO.Drarivan {
    /// <summary>
    /// Holds the licensing values; the four solution key parts are always passed together, in field
    /// order, as one solution key.
    /// </summary>
    internal class DrarivanConstants {
        internal static readonly long SolutionKeyOne;
        internal static readonly long SolutionKeyTwo;
        internal static readonly long SolutionKeyThree;
        internal static readonly long SolutionKeyFour;
        internal static readonly string SolutionName;
        internal static readonly string BarcodeXpressKey;
        internal static readonly string ImageXpressKey;
    }

    public static class DrarivanHelper {
        /// <summary>
        /// Returns a new barcode object already licensed with the solution name, the four-part
        /// solution key and the barcode OEM key.
        /// </summary>
        public static BarcodeXpress GetBarcodeXpress() {
            var barcodeXpress = new BarcodeXpress();
            barcodeXpress.Licensing.SetSolutionName(DrarivanConstants.SolutionName);
            barcodeXpress.Licensing.SetSolutionKey(DrarivanConstants.SolutionKeyOne, DrarivanConstants.SolutionKeyTwo, DrarivanConstants.SolutionKeyThree, DrarivanConstants.SolutionKeyFour);
            barcodeXpress.Licensing.SetOEMLicenseKey(DrarivanConstants.BarcodeXpressKey);
            return barcodeXpress;
        }
        /// <summary>
        /// Applies the same licensing as GetBarcodeXpress to an existing object; the reference is
        /// never replaced, so a null argument fails on the Licensing access.
        /// </summary>
        public static void ConstructBarcodeXpressLicense(ref BarcodeXpress barcodeXpress) {
            barcodeXpress.Licensing.SetSolutionName(DrarivanConstants.SolutionName);
            barcodeXpress.Licensing.SetSolutionKey(DrarivanConstants.SolutionKeyOne, DrarivanConstants.SolutionKeyTwo, DrarivanConstants.SolutionKeyThree, DrarivanConstants.SolutionKeyFour);
            barcodeXpress.Licensing.SetOEMLicenseKey(DrarivanConstants.BarcodeXpressKey);
        }

        /// <summary>
        /// Same steps as the barcode factory, but the OEM key used is ImageXpressKey.
        /// </summary>
        public static ImagXpress GetImageXpress() {
            var imagXpress = new ImagXpress();
            imagXpress.Licensing.SetSolutionName(DrarivanConstants.SolutionName);
            imagXpress.Licensing.SetSolutionKey(DrarivanConstants.SolutionKeyOne, DrarivanConstants.SolutionKeyTwo, DrarivanConstants.SolutionKeyThree, DrarivanConstants.SolutionKeyFour);
            imagXpress.Licensing.SetOEMLicenseKey(DrarivanConstants.ImageXpressKey);
            return imagXpress;
        }
        /// <summary>
        /// Licenses an existing imaging object in place, mirroring ConstructBarcodeXpressLicense.
        /// </summary>
        public static void ConstructImageXpressLicense(ref ImagXpress imagXpress) {
            imagXpress.Licensing.SetSolutionName(DrarivanConstants.SolutionName);
            imagXpress.Licensing.SetSolutionKey(DrarivanConstants.SolutionKeyOne, DrarivanConstants.SolutionKeyTwo, DrarivanConstants.SolutionKeyThree, DrarivanConstants.SolutionKeyFour);
            imagXpress.Licensing.SetOEMLicenseKey(DrarivanConstants.ImageXpressKey);
        }
    }
}
