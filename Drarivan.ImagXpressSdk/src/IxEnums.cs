/*
 * Declares the enumerations this SDK layer shares: public ones that callers pass as load, save,
 * processing and view options, and internal ones for event ids, view status kinds, menus, cursors
 * and touch phases. Every member except one carries an explicit number. Many of these enums are
 * also field types in the sequential-layout structs of IxStructs.cs, so their numbers are what
 * gets marshaled. Changing an existing number therefore changes the data exchanged, not just the
 * name a caller sees. Casting an integer that no member lists gives an unnamed value without any
 * error, so a switch over these enums needs a default branch.
 */
using System;
using System.Text;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Ids are grouped by hundreds rather than counted: 100 progress, 300 callback, 400 timer, 500
    /// and 505 status, the 600s menu and toolbar, 650 tool use, 700 scroll, the 800s painting and
    /// printing, 900 to 903 size and zoom, and 910 to 919 touch. Because of the gaps, a new id
    /// needs an explicit value, and none can be derived from its position.
    /// </summary>
    internal enum IxEventId
    {
        NullEvent = 0,
        ProgressEvent = 100,
        CBEvent = 300,
        TimerTickEvent = 400,
        ViewStatusEvent = 500,
        ImageStatusEvent = 505,
        MenuingEvent = 600,
        ToolbarEvent = 601,
        ToolbarOpenEvent = 602,
        ToolbarCloseEvent = 603,
        ToolUseEvent = 650,
        ScrollEvent = 700,
        PaintBackgroundEvent = 800,
        PaintImageEvent = 801,
        PaintEvent = 802,
        PrintImageEvent = 805,
        AutoSizeChangedEvent = 900,
        ResizedEvent = 901,
        ScrollbarVisibleChangedEvent = 902,
        ZoomFactorChangedEvent = 903,
        TouchPanGestureOccurringEvent = 910,
        TouchPanGestureOccurredEvent = 911,
        TouchZoomGestureOccurringEvent = 912,
        TouchZoomGestureOccurredEvent = 913,
        TouchRotationGestureOccurringEvent = 914,
        TouchRotationGestureOccurredEvent = 915,
        TouchPressAndTapEvent = 916,
        TouchPressAndHoldEvent = 917,
        TouchTwoFingerTapEvent = 918,
        TouchFlickEvent = 919
    }

    /// <summary>
    /// Value 1 has no member. This kind travels as the type field of ViewStatusEventInfo, beside a
    /// single Int32 data field.
    /// </summary>
    internal enum IxEventViewStatusType
    {
        VCB_BUF = 0,
        VCB_SCALE = 2,
        VCB_ORIENTATION = 3,
        VCB_SIZE = 4,
        VCB_OPTIONS = 5
    }

    /// <summary>
    /// Apart from AutoDetect (0), the numbering alternates by coder: odd values 1, 3, 5, 7 and 9
    /// are the Mq variants and even values 2 to 10 are the Mmr variants. For example, LossyTextMq
    /// is 7 and LossyTextMmr is 8. Carried as the compression field of SaveOptionsJbig2Data.
    /// </summary>
    public enum Jbig2EncodeModeCompression
    {
        AutoDetect = 0,
        LosslessGenericMq = 1,
        LosslessGenericMmr = 2,
        LosslessTextMq = 3,
        LosslessTextMmr = 4,
        LosslessTextSpmMq = 5,
        LosslessTextSpmMmr = 6,
        LossyTextMq = 7,
        LossyTextMmr = 8,
        LossyHalftoneMq = 9,
        LossyHalftoneMmr = 10
    }

    public enum Jbig2FileOrganization
    {
        Default = 0,
        Sequential = 1,
        RandomAccess = 2
    }

    /// <summary>
    /// Shares 0 to 3 with SeparationType, but value 4 is Argb here and Rgba there. Casting 4 from
    /// one enum to the other keeps the number and changes the name.
    /// </summary>
    public enum JoinType
    {
        Rgb = 0,
        Hsl = 1,
        Cmy = 2,
        Cmyk = 3,
        Argb = 4
    }

    public enum Jp2Type
    {
        Lossy = 0,
        Lossless = 1
    }

    /// <summary>
    /// LoadOptionsJpegXRData stores this value in a plain Int32 field, so it crosses over by cast.
    /// Any number outside 0 to 4 is passed unchanged.
    /// </summary>
    public enum JpegXRPostProcessFilter
    {
        None = 0,
        Light = 1,
        Medium = 2,
        Strong = 3,
        VeryStrong = 4
    }

    /// <summary>
    /// Numbering starts at 1, so default(JpegXRSubSampling), and a zeroed
    /// SaveOptionsJpegXRData.chromaSubSampling, hold 0, which no member names.
    /// </summary>
    public enum JpegXRSubSampling
    {
        ChromaSubSampling400 = 1,
        ChromaSubSampling420 = 2,
        ChromaSubSampling422 = 3,
        ChromaSubSampling444 = 4
    }

    public enum LicenseStatus
    {
        NoLicense = 0,
        EvaluationLicense = 1,
        LegalLicense = 2
    }

    /// <summary>
    /// SaveOptionsLjpData keeps this as an Int32 method field, while its type field uses LjpType
    /// directly.
    /// </summary>
    public enum LjpMethod
    {
        Jpeg = 0,
        Loco = 1,
        Ppmd = 2,
    }

    public enum LjpType
    {
        Rgb = 0,
        Ycbcr = 1
    }

    public enum LoadMode
    {
        Normal = 0,
        Raw = 1
    }

    internal enum LookupTableType
    {
        GeneralType = 0,
        ModalityType = 1,
        ValuesOfInterestType = 2
    }

    /// <summary>
    /// Kept apart from PhotometricInterpretation. Monochrome1 is 0 here, while 0 means WhiteIsZero
    /// there, so the two enums must not be cast into each other. Used as the first field of
    /// MedicalData.
    /// </summary>
    public enum MedicalPhotometricInterpretation
    {
        Monochrome1 = 0,
        Monochrome2 = 1
    }

    /// <summary>
    /// Starts at 1. A zeroed MenuEventInfo therefore carries a menu value that names neither
    /// Context nor Toolbar.
    /// </summary>
    internal enum Menu
    {
        Context = 1,
        Toolbar = 2
    }
 
    public enum MergeSize
    {
        Crop = 0,
        ResizeArea = 1,
        ResizeImage = 2,
        TileImage = 3
    }

    public enum MergeStyle
    {
        Normal = 0,
        IfDarker = 1,
        IfLighter = 2,
        Additive = 3,
        Subtractive = 4,
        Superimpose = 5,
        SuperimposeLeftToRight = 6,
        SuperimposeRightToLeft = 7,
        SuperimposeVerticalToCenter = 8,
        SuperimposeVerticalFromCenter = 9,
        SuperimposeTopToBottom = 10,
        SuperimposeBottomToTop = 11,
        SuperimposeHorizFromCenter = 12,
        SuperimposeHorizToCenter = 13,
        AlphaForeGroundOverBackGround = 14,
        AlphaBackGroundOverForeGround = 15,
        AlphaMostOpaque = 16,
        AlphaLeastOpaque = 17
    }

    /// <summary>
    /// The members run from 44 to 59 in the same order as ToolCursor's 0 to 15. Adding 44 to a
    /// ToolCursor value gives the matching pointer: ToolSelect 6 becomes MP_ToolSelect 50, and
    /// ToolPanDefault 15 becomes MP_ToolPanX 59. Reordering either enum breaks that offset.
    /// </summary>
    internal enum MousePointer
    {
        MP_ToolZoomIn = 44,
        MP_ToolZoomOut = 45,
        MP_ToolZoomRect = 46,
        MP_ToolHandOpen = 47,
        MP_ToolHandClose = 48,
        MP_ToolMagnifier = 49,
        MP_ToolSelect = 50,
        MP_ToolPanN = 51,
        MP_ToolPanNW = 52,
        MP_ToolPanNE = 53,
        MP_ToolPanS = 54,
        MP_ToolPanSE = 55,
        MP_ToolPanSW = 56,
        MP_ToolPanE = 57,
        MP_ToolPanW = 58,
        MP_ToolPanX = 59
    }

    /// <summary>
    /// Numbered differently from MouseWheelAttribute: VerticalScroll is 1 here and 0 there, so
    /// values of the two enums are not interchangeable.
    /// </summary>
    public enum MouseWheelAction
    {
        None = 0,
        VerticalScroll = 1,
        HorizontalScroll = 2,
        Zoom = 3
    }

    public enum MouseWheelAttribute
    {
        VerticalScroll = 0,
        HorizontalScroll = 1,
        ZoomPercent = 2
    }

    public enum PaletteType
    {
        Optimized = 0,
        Fixed = 1,
        Gray = 2,
        PalFile = 3,
        UserDefined = 4
    }

    public enum ParabolicType
    {
        Convex = 0,
        Concave = 1
    }

    public enum PerspectiveType
    {
        TopToBottom = 0,
        BottomToTop = 1,
        LeftToRight = 2,
        RightToLeft = 3
    }

    /// <summary>
    /// None is -1, below every other code, and 7 has no member. The other numbers follow the TIFF
    /// PhotometricInterpretation tag codes.
    /// </summary>
    public enum PhotometricInterpretation
    {
        None = -1,
        WhiteIsZero = 0,
        BlackIsZero = 1,
        RGB = 2,
        PaletteColor = 3,
        TransparencyMask = 4,
        Separated = 5,
        YCbCr = 6,
        CIELab1976 = 8,  
        ICCLab = 9
    }

    /// <summary>
    /// Values 0 to 4 are the five standard PNG row filter types. Optimal (5) is not a PNG filter
    /// byte itself.
    /// </summary>
    public enum PngFilter
    {
        None = 0,
        Sub = 1,
        Up = 2,
        Average = 3,
        Paeth = 4,
        Optimal = 5
    }

    public enum PrintType
    {
        FullImage = 0,
        ViewCroppedImage = 1,
        Rubberband = 2
    }

    /// <summary>
    /// Default is 0. Members 1 to 5 name the five JPEG 2000 progression orders by their letter
    /// sequence, for example LayerResolutionComponentPosition for LRCP. Carried in
    /// SaveOptionsJp2Data.order.
    /// </summary>
    public enum ProgressionOrder
    {
        Default = 0,
        LayerResolutionComponentPosition = 1,
        ResolutionLayerComponentPosition = 2,
        ResolutionPositionComponentLayer = 3,
        PositionComponentResolutionLayer = 4,
        ComponentPositionResolutionLayer = 5
    }

    public enum RedeyeGlare
    {
        None = 0,
        Slight = 1,
        Full = 2
    }

    public enum RedeyePrecision
    {
        Precise = 0,
        Imprecise = 1,
        ImpreciseRuddy = 2
    }

    public enum RedeyeShade
    {
        Normal = 0,
        Light = 1,
        Dark = 2
    }

    public enum RefreshMode
    {
        Standard = 0,
        Immediate = 1
    }

    public enum RegionType
    {
        Rectangle = 0,
        Elliptical = 1,
        Polygon = 2
    }

    public enum RenderIntent
    {
        Images = 0,
        Business = 1,
        Graphics = 2,
        AbsoluteColormetric = 3
    }

    public enum ResizeType
    {
        Quality = 0,
        Fast = 1
    }

    public enum RippleDirection
    {
        Horizontal = 0,
        Vertical = 1,
        Both = 2
    }

    /// <summary>
    /// Mixes rotations (0 to 3) with flip (4) and mirror (5). Its numbers differ from Operation,
    /// where Rotate90 is 3 rather than 1. Carried as LoadOptionsData.rotation.
    /// </summary>
    public enum RotateAngle
    {
        Rotate0 = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3,
        RotateFlip = 4,
        RotateMirror = 5
    }

    /// <summary>
    /// Contiguous from 0 to 91, with every value named. This is the operation field of
    /// ProgressEventInfo, so a progress report can be matched to its member by a simple cast.
    /// </summary>
    public enum Operation
    {
        None = 0,
        Flip = 1,
        Mirror = 2,
        Rotate90 = 3,
        Rotate180 = 4,
        Rotate270 = 5,
        Negative = 6,
        ColorDepth24 = 7,
        ColorDepth8 = 8,
        ColorDepth4 = 9,
        ColorDepth1 = 10,
        Sharpen = 11,
        Soften = 12,
        Tile = 13,
        RotateAngle = 14,
        LoadImage = 15,
        SaveImage = 16,
        Outline = 17,
        Mosaic = 18,
        Equalize = 19,
        Median = 20,
        Brightness = 21,
        Contrast = 22,
        Resize = 23,
        Crop = 24,
        Emboss = 25,
        Ripple = 26,
        Noise = 27,
        Twist = 28,
        MotionBlur = 29,
        ReplColors = 30,
        Matrix = 31,
        Zoom = 32,
        Perspective = 33,
        AdjustRgb = 34,
        Merge = 35,
        Copy = 36,
        AdjustHsl = 37,
        Gamma = 38,
        Resample = 39,
        AutoContrast = 40,
        Solarize = 41,
        Posterize = 42,
        Parabolic = 43,
        Blend = 44,
        Blur = 45,
        Diffuse = 46,
        PolynomialWarp = 47,
        Swirl = 48,
        Buttonize = 49,
        Pinch = 50,
        Dilate = 51,
        Erode = 52,
        Separate = 53,
        PicResize = 54,
        Despeckle = 55,
        Deskew = 56,
        AutoCrop = 57,
        CropBorder = 58,
        ColorCount = 59,
        Binarize = 60,
        ColorJoin = 61,
        RgbColorCount = 62,
        CreateColorImage = 63,
        CountUniqueColors = 64,
        ApplyGrayscaleTransform = 65,
        RemoveRedeye = 66,
        AutoLevel = 67,
        Unsharpen = 68,
        RemoveNoise = 69,
        RemoveDust = 70,
        RemoveScratches = 71,
        SharpenEx = 72,
        UnsharpenEx = 73,
        SoftenEx = 74,
        DocumentDeskew = 75,
        DocumentDespeckle = 76,
        DocumentLineRemoval = 77,
        DocumentDilate = 78,
        DocumentErode = 79,
        DocumentZoomSmooth = 80,
        DocumentShear = 81,
        DocumentBlobRemoval = 82,
        DocumentBlankPageDetect = 83,
        DocumentBorderCrop = 84,
        AdjustColorBalance = 85,
        AdjustLightness = 86,
        AutoColorBalance = 87,
        AutoLightness = 88,
        AutoRemoveRedeye = 89,
        AutoBinarize = 90,
        AutoBinarize2 = 91
    }

    /// <summary>
    /// Ok and ErrorNone are both 0, so ToString on a zero value may print either name. Error codes
    /// start at 1000. Numbers 1025 and 1071 have no member and would print as bare integers.
    /// </summary>
    public enum Result
    {
        Ok = 0,
        ErrorNone = 0,
        ErrorFileOpen = 1000,
        ErrorFormatUnknown = 1001,
        ErrorMemoryLock = 1002,
        ErrorFileRead = 1003,
        ErrorMemoryAlloc = 1004,
        ErrorCreateFile = 1005,
        ErrorFileWrite = 1006,
        ErrorNoImage = 1007,
        ErrorInvalidFormat = 1008,
        ErrorInvalidOption = 1009,
        ErrorCanceled = 1010,
        ErrorInvalidPaletteFile = 1011,
        ErrorPaletteIndexOutOfRange = 1012,
        ErrorClipboardPaste = 1013,
        ErrorClipboardCopy = 1014,
        ErrorInvalidPicPassword = 1015,
        ErrorBadAngle = 1016,
        ErrorBadRadius = 1017,
        ErrorInvalidCrop = 1018,
        ErrorInvalidPropertyValue = 1019,
        ErrorInvalidFileName = 1020,
        ErrorCaptureFailed = 1021,
        ErrorInvalidLicense = 1022,
        ErrorNoLicense = 1023,
        ErrorInvalidWebIntegratorLicense = 1024,
        ErrorLoadWatermarkImage = 1026,
        ErrorUnableToCrop = 1027,
        ErrorNoWindow = 1028,
        ErrorJpegCommentNotFound = 1029,
        ErrorJpegCommentAddFailure = 1030,
        ErrorTagNotFound = 1031,
        ErrorTagItemNotFound = 1032,
        ErrorInvalidHandle = 1033,
        ErrorInvalidPointer = 1034,
        ErrorInvalidAreaOrRegion = 1035,
        ErrorInvalidImageId = 1036,
        ErrorNoCurrentBuffer = 1037,
        ErrorImageAccessTimeout = 1038,
        ErrorResumeThreadFailure = 1039,
        ErrorShutdown = 1040,
        ErrorOperationNotApplicableForRawImages = 1041,
        ErrorInternalFailure = 1042,
        ErrorBufferAccessTimeout = 1043,
        ErrorEventResponse = 1044,
        ErrorThreadCreation = 1045,
        ErrorImageHasTasksPending = 1046,
        ErrorLoadLibraryFailForWinInet = 1047,
        ErrorFtp = 1048,
        ErrorInternetInValidCA = 1049,
        ErrorInternetPostIsNonSecure = 1050,
        ErrorInternetSecurityCertificateCNInvalid = 1051,
        ErrorInternetSecurityCertificateDateInvalid = 1052,
        ErrorInternetHttpToHttpsOnRedirect = 1053,
        InternetHTTPNoConnection = 1054,
        ErrorInvalidIcmProfile = 1055,
        ErrorMissingOrBadCmykProfile = 1056,
        ErrorIcmNotEnabled = 1057,
        ErrorNoResources = 1058,
        ErrorPrintNotSupported = 1059,
        ErrorPrintOutOfRange = 1060,
        ErrorTagAdd = 1061,
        ErrorUnsupportedPdf = 1062,
        ErrorInvalidBitDepth = 1063,
        ErrorUnableToGetAnnotations = 1064,
        ErrorOperationNotApplicableForVirtualImages = 1065,
        ErrorCadFileOpenNotCalled = 1066,
        ErrorTagModify = 1067,
        ErrorUnableToCreateThumbnail = 1068,
        ErrorInvalidPage = 1069,
        Error_InvalidUserSpecifiedRawData = 1070,
        Error_ImageCanNotBeDeskewed = 1072
    }

    public enum SeparationType
    {
        Rgb = 0,
        Hsl = 1,
        Cmy = 2,
        Cmyk = 3,
        Rgba = 4
    }

    public enum SharpenFilter
    {
        SharpenFilter1 = 0,
        SharpenFilter2 = 1,
        SharpenFilter3 = 2
    }

    public enum ShearType
    {
        Vertical = 0,
        Horizontal = 1
    }

    public enum SoftenFilter
    {
        SoftenFilter0 = 0,
        SoftenFilter1 = 1,
        SoftenFilter2 = 2,
        SoftenFilter3 = 3
    }

    /// <summary>
    /// The JPEG save struct holds this directly as SaveOptionsJpegData.subSampling.
    /// </summary>
    public enum SubSampling
    {
        SubSampling111 = 0,
        SubSampling211 = 1,
        SubSampling411 = 2,
        SubSampling211v = 3
    }

    /// <summary>
    /// LoadOptionsData uses this enum for its thumbnailSize field, while SaveOptionsExifData keeps
    /// its thumbnailSize as a plain Int32.
    /// </summary>
    public enum ThumbnailSize
    {
        None = 0,
        OneQuarter = 1,
        OneSixteenth = 2,
        OneSixtyFourth = 3
    }

    /// <summary>
    /// AllEnabled (3) equals GesturesEnabled | FlicksEnabled (1 | 2), even though the enum has no
    /// Flags attribute.
    /// </summary>
    public enum TouchMode
    {
        Off = 0,
        GesturesEnabled = 1,
        FlicksEnabled = 2,
        AllEnabled = 3
    }

    internal enum TouchOperation
    {
        Pan = 0,
        Zoom = 1,
        Rotate = 2,
        ContextMenu = 3
    }

    /// <summary>
    /// The four touch action enums share Begin = 0, Move = 1, End = 2. A value cast from one to
    /// another keeps the same phase name.
    /// </summary>
    internal enum TouchPanAction
    {
        Begin = 0,
        Move = 1,
        End = 2
    }

    internal enum TouchPressAndTapAction
    {
        Begin = 0,
        Move = 1,
        End = 2
    }

    internal enum TouchRotateAction
    {
        Begin = 0,
        Move = 1,
        End = 2
    }

    internal enum TouchZoomAction
    {
        Begin = 0,
        Move = 1,
        End = 2
    }

    /// <summary>
    /// This is the tool field of MenuEventInfo, ToolbarEventInfo and ToolUseEventInfo.
    /// </summary>
    public enum Tool
    {
        None = 0,
        ZoomIn = 1,
        ZoomOut = 2,
        ZoomRect = 3,
        Hand = 4,
        Magnify = 5,
        Select = 6,
        Pan = 7
    }

    /// <summary>
    /// Sent in ToolUseEventInfo together with the x and y coordinates.
    /// </summary>
    public enum ToolAction
    {
        Clicked = 0,
        Begin = 1,
        End = 2
    }

    /// <summary>
    /// Values 5 and 6 have no member, so new attributes cannot simply take the next number after
    /// MagHeight.
    /// </summary>
    public enum ToolAttribute
    {
        ZoomInFactor = 0,
        ZoomOutFactor = 1,
        MagFactor = 2,
        MagWidth = 3,
        MagHeight = 4,
        SelectShape = 7,
        MinimumArea = 8,
        AllowNotateXpressToDisplayTooltips = 9
    }

    public enum ToolCursor
    {
        ToolZoomIn = 0,
        ToolZoomOut = 1,
        ToolZoomRect = 2,
        ToolHandOpen = 3,
        ToolHandClose = 4,
        ToolMagnifier = 5,
        ToolSelect = 6,
        ToolPanNorth = 7,
        ToolPanNorthwest = 8,
        ToolPanNortheast = 9,
        ToolPanSouth = 10,
        ToolPanSoutheast = 11,
        ToolPanSouthwest = 12,
        ToolPanEast = 13,
        ToolPanWest = 14,
        /// <summary>
        /// With no explicit value, this member takes 15, one past ToolPanWest.
        /// </summary>
        ToolPanDefault // just does default 
    }

    public enum ToolbarIconSize
    {
        Large = 0,
        Medium = 1,
        Small = 2
    }

    public enum TranslateType
    {
        ViewToPixel = 0,
        PixelToView = 1
    }

    public enum TransparencyMatch
    {
        None = 0,
        Closest = 1,
        Exact = 2
    }

    public enum TransformMode
    {
        None = 0,
        ToProgressiveJpeg = 1,
        ToSequentialJpeg = 2
    }

    public enum TwistRotation
    {
        Rotate90 = 0,
        Rotate180 = 1,
        Rotate270 = 2,
        RotateRandom = 3
    }

    public enum ZoomToFitType
    {
        FitWidth = 0,
        FitHeight = 1,
        FitBest = 2
    }

    public enum UnsharpenFilter
    {
        UnsharpenFilter1 = 0,
        UnsharpenFilter2 = 1,
        UnsharpenFilter3 = 2
    }

    /// <summary>
    /// Numbers 1 to 12 follow the TIFF field type codes, so a tag type read as a raw code maps onto
    /// this enum by cast.
    /// </summary>
    public enum TagTypes
    {
        Byte = 1,
        Ascii = 2,
        Short = 3,
        Long = 4,
        Rational = 5,
        Sbyte = 6,
        Undefine = 7,
        Sshort = 8,
        Slong = 9,
        Srational = 10,
        Float = 11,
        Double = 12,
    }

    /// <summary>
    /// NotAvailable (0) sits before the codes 1 to 3, which match the TIFF ResolutionUnit values
    /// for none, inch and centimetre.
    /// </summary>
    public enum ResolutionUnits
    {
        NotAvailable = 0,
        None = 1,
        Inch = 2,
        Cm = 3
    }

    /// <summary>
    /// Stored in LoadOptionsCameraRawData as a plain Int32 whiteBalanceMethod field.
    /// </summary>
    public enum WhiteBalanceMethod
    {
        Camera = 0,
        Auto = 1,
        Manual = 2
    }
}
