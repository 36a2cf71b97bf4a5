namespace Drarivan.BarcodeXpressSdk
{
    /// <summary>
    /// The barcode symbologies; each value is the flag that the worker uses for the type.
    /// </summary>
    public enum BarcodeType
    {
        UnknownBarcode = 0,
        Industry2of5Barcode = 1,
        Interleaved2of5Barcode = 2,
        IATA2of5Barcode = 4,
        DataLogic2of5Barcode = 8,
        Invert2of5Barcode = 16,
        BCDMatrixBarcode = 32,
        Matrix2of5Barcode = 64,
        Code32Barcode = 128,
        Code39Barcode = 256,
        CodabarBarcode = 512,
        Code93Barcode = 1024,
        Code128Barcode = 2048,
        EAN13Barcode = 4096,
        EAN8Barcode = 8192,
        UPCABarcode = 16384,
        UPCEBarcode = 32768,
        Add5Barcode = 65536,
        Add2Barcode = 131072,
        EAN128Barcode = 262144,
        PatchCodeBarcode = 524288,
        PostNetBarcode = 1048576,
        PDF417Barcode = 2097152,
        DataMatrixBarcode = 4194304,
        Code39ExtendedBarcode = 8388608,
        Code93ExtendedBarcode = 16777216,
        QRCodeBarcode = 33554432,
        IntelligentMailBarcode = 67108864,
        RoyalPost4StateBarcode = 134217728,
        AustralianPost4StateBarcode = 268435456,
        AztecBarcode = 536870912,
        GS1DataBarBarcode = 1073741824
    }

    /// <summary>
    /// Status of filling a result from the worker.
    /// </summary>
    public enum BarcodeStatus
    {
        Status_OK = 0
    }

    /// <summary>
    /// Which debug messages are written to the debug log file (see BarcodeXpress.ErrorLevel).
    /// </summary>
    public enum ErrorLevelInfo
    {
        Off = 0,
        Fcbs = 1,
        Params = 2,
        All = 3
    }

    /// <summary>
    /// How the unlicensed SDK evaluates; the worker's values 0, 1 and 2 (see Licensing.EvaluationMode).
    /// </summary>
    public enum EvaluationMode
    {
        TrialDialog = 0,
        Timeout = 1,
        Watermark = 2
    }

    // The worker's values of these settings are passed through as numbers; no member is named by the wrapper.
    public enum InkColorInfo
    {
    }

    public enum OrientationInfo
    {
    }

    public enum AustralianPostCustomDecodeType
    {
    }

    public enum ModeTransitionType
    {
    }
}
