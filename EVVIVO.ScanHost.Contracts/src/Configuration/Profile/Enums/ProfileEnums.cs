/*
 * Enumerations for scan profile settings: which barcodes to look for and where and in which
 * direction, color mode, simplex or duplex, paper size and orientation, and the choice of
 * separation, population and page-removal strategy. Every enum except ScanProfileType numbers its
 * members from zero in declaration order, so inserting or reordering members changes the stored
 * numeric values.
 */
namespace EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums
{
    public enum BarcodeType
    {
        /// <summary>
        /// As the first member, All is the zero value and therefore the default of an unset
        /// BarcodeType.
        /// </summary>
        All,            
        EAN8,
        EAN13,
        Code3of9,
        Code128,
        ITF,
        UPCA,
        Codabar,
        QRcode,
        PDF417,
        DataMatrix,
        AztecCode,
        PatchCode1,
		PatchCode2,
		PatchCode3,
		PatchCode4,
		PatchCode5,
		PatchCode6,
		EAN,
		PatchCode
    }

    public enum LocationType
    {
        FullPage,
        TopHalf,
        BottomHalf,
        LeftSide,
        RightSide,
        Custom
    }

    public enum Direction
    {
        TopBottom,
        LeftRight,
        BottomTop,
        RightLeft
    }

    public enum ColorMode
    {
        BlackWhite,
        GrayScale,
        Color
    }

    public enum ScanType
    {
        Simplex,
        Duplex
    }

    public enum PaperSize
    {
        Auto,
        Letter,
        DoubleLetter,
        Legal,
        Executive,
        A3,
        A4,
        A5,
        A6,
        ISOB4,
        JISB4,
        ISOB5,
        JISB5,
        ISOB6,
        JISB6,
        C4,
        C5,
        C6,
        BusinessCard
    }

    public enum PageOrientation
    {
        Portrait,
        Landscape
    }

    public enum ScanProfileType
    {
        /// <summary>
        /// Numbering starts at 1, so default(ScanProfileType) is 0, which matches no named member.
        /// </summary>
        Scan = 1,
        ScanIndex = 2
    }

    public enum SeparationType
    {
        None,
        Barcode,
        BlankPage,
        PageCount
    }

    public enum PopulationType
    {
        None,
        Barcode
    }

    public enum PageRemovalType
    {
        None,
        Barcode
    }

    public enum PropertyType
    {
        Batch,
        Document
    }

    public enum PopulationBehavior
    {
        CurrentDocument,
        Lock
    }

    public enum ReleaseTarget
    {
        Process,
        Workflow
    }
}
