/*
 * Declares the value structs that are marshaled as flat blocks: general and per-format option
 * blocks for loading and saving, one payload block per kind of event, and small geometry, scroll,
 * medical, lookup-table and resolution records. Every struct uses sequential layout, so the field
 * order is the memory layout. Reordering, inserting or retyping a field moves every offset after
 * it. Enum fields take the size of their underlying int. Fields marked UnmanagedType.Bool become
 * four-byte values. Strings marshal as pointers, to a null-terminated UTF-16 buffer for LPWStr or
 * to a BSTR. Nested System.Drawing and option structs are laid out inline rather than referenced.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// All four fields are pointer-sized, so the block is 16 bytes in a 32-bit process and 32 bytes
    /// in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct IxEventInterface
    {
        internal IntPtr IxObject;         //IX control object
        internal IntPtr InterfaceObject;  // the object to which the pointer to the delegate belongs
        internal IntPtr callbackFunction;
        internal IntPtr tnxProgressCallbackFunction;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CadPaperSettingsData
    {
        internal double pageWidth;
        internal double pageHeight;

    }

    /// <summary>
    /// CharSet.Unicode together with LPWStr means icmSourceProfileName marshals as a pointer to a
    /// UTF-16 string, and a null string becomes a null pointer. resize (a Size, two ints) and
    /// cropRectangle (a Rectangle, four ints) are laid out inline between rotation and that
    /// pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct LoadOptionsData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool useEmbeddedColorManagement;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool maintainAspectRatio;
        internal Int32 imageOffset;
        internal LoadMode loadMode;
        internal RotateAngle rotation;
        internal Size resize;
        internal Rectangle cropRectangle;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal String icmSourceProfileName;
        internal RenderIntent icmIntent;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool cameraRawEnabled;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool scaleToGray;
        internal ThumbnailSize thumbnailSize;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool loadAlphaChannel;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool preserveBlack;
        internal int numberOfThreadsAllowed;
        /// <summary>
        /// This field has no MarshalAs, but a bool field in a marshaled struct defaults to a
        /// four-byte Win32 BOOL anyway. It therefore has the same width as the explicitly marked
        /// bools above.
        /// </summary>
        internal bool loadResizeAntiAlias;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsTiffData
    {
        internal int ifdOffset;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool specialHandling;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool honorOrientationTag;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsJpegData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool enhanced;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool cosited;
    }

    /// <summary>
    /// The Int32 holds a JpegXRPostProcessFilter value by cast, from None 0 to VeryStrong 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsJpegXRData
    {
        internal Int32 postProcessingFilter;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsPdfData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool swapBlackAndWhite;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsJbig2Data
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool swapBlackAndWhite;
    }

    /// <summary>
    /// The password is passed by pointer as UTF-16, and a null password marshals as a null pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct LoadOptionsPicData
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        internal String password;
    }

    /// <summary>
    /// The nested ResolutionData is copied inline: two floats from its SizeF, then the GraphicsUnit
    /// enum, placed after the two four-byte bools.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsMetafileData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool convertToDib;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool resolutionUsed;
        internal ResolutionData resolution;
    }

    /// <summary>
    /// Every size field here is a separate Int32. Nothing derives stride or bytes per pixel from
    /// width and bitsPerPixel, so the caller must fill each one consistently.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsRawData
    {
        internal Int32 width;
        internal Int32 height;
        internal Int32 stride;
        internal Int32 bitsPerPixel;
        internal Int32 bytesPerPixel;
        internal Int32 highBitIndex;
        internal ImageXPixelFormat pixelFormat;
    }

    /// <summary>
    /// Marking cadHandle as SysUInt makes it pointer-sized, four bytes in a 32-bit process and
    /// eight in a 64-bit one. The offsets of the three Int32 fields after it therefore depend on
    /// the process bitness.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsCadData
    {
        internal double cadPaperWidth;
        internal double cadPaperHeight;
        internal double cadPaperResolutionX;
        internal double cadPaperResolutionY;
        internal Int32 cadLayoutToRender;
        [MarshalAs(UnmanagedType.SysUInt)]
        internal IntPtr cadHandle;
        internal Int32 cadPaperBitDepth;
        internal Int32 cadPaperResolutionUnits;
        internal Int32 cadFastView;
    }

    /// <summary>
    /// whiteBalanceMethod holds a WhiteBalanceMethod value (0 to 2) as a plain Int32. The other
    /// tuning values are doubles, and the bools are four-byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LoadOptionsCameraRawData
    {
        internal Int32 whiteBalanceMethod;
        internal double redFactor;
        internal double blueFactor;
        internal double brightnessFactor;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool autoBrightnessAndContrast;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool clipHighlightsToWhite;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool convertTosRGB;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool useFastInterpolationMethod;
        internal double gammaCorrection;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool useSecondaryPixels;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool useHalfSizeImage;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool removeRotation;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool returnThumbnail;
    }

    /// <summary>
    /// Unlike the LPWStr strings elsewhere, icmTargetProfileName is marshaled as a BSTR. That is a
    /// length-prefixed string allocated through the COM string functions, and CharSet does not
    /// change it. bufferHandle is pointer-sized, so the offsets after it depend on bitness.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SaveOptionsData
    {
        internal ImageXFormat format;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool saveToBuffer;
        [MarshalAs(UnmanagedType.SysUInt)]
        internal IntPtr bufferHandle;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool useEmbeddedColorManagement;
        [MarshalAs(UnmanagedType.BStr)]
        internal String icmTargetProfileName;
        internal RenderIntent icmIntent;
        internal int numberOfThreadsAllowed;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool saveFtpBuffered;
    }

    /// <summary>
    /// viewPointer is marshaled as a pointer-sized unsigned integer, next to a four-byte save flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsAnnotationsData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool save;
        [MarshalAs(UnmanagedType.SysUInt)]
        internal IntPtr viewPointer;
    }

    /// <summary>
    /// transparencyColor is a bare Int32 rather than a Color, so the caller supplies the packed
    /// integer form.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsGifData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool interlaced;
        internal GifType type;
        internal TransparencyMatch transparencyMatch;
        internal Int32 transparencyColor;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsBmpData
    {
        internal Compression compression;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsPngData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool interlaced;
        internal TransparencyMatch transparencyMatch;
        internal Int32 transparencyColor;
        internal PngFilter filter;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsJpegData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool cosited;
        internal Int32 chrominance;
        internal Int32 luminance;
        internal SubSampling subSampling;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool progressive;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool grayscale;
        internal ColorSpace colorSpace;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool useOptimizedHuffmanCodes;
    }

    /// <summary>
    /// All three fields are raw Int32. chromaSubSampling carries a JpegXRSubSampling value, which
    /// has no member for 0, so a zeroed struct holds an unnamed subsampling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsJpegXRData
    {
        internal Int32 quantization;
        internal Int32 chromaSubSampling;
        internal Int32 frequencyOrdering;
    }

    /// <summary>
    /// Holds the thumbnail size as an Int32 code, not the ThumbnailSize enum used by
    /// LoadOptionsData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsExifData
    {
        internal Int32 thumbnailSize;
    }

    /// <summary>
    /// tileSize is a System.Drawing.Size laid out inline as two ints. The double psnr follows three
    /// four-byte fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsJp2Data
    {
        internal ProgressionOrder order;
        internal Jp2Type type;
        internal Int32 compressSize;
        internal double psnr;
        internal Size tileSize;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool grayscale;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool favorSpeed;
    }

    /// <summary>
    /// bUseIFDOffset and dwIFDOffset are separate fields, the flag first, followed by the Int32
    /// offset it accompanies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsTiffData
    {
        internal ByteOrder byteOrder;
        internal Int32 rowsPerStrip;
        internal Compression compression;
        internal ColorSpace colorSpace;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool multiPage;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool bUseIFDOffset;
        internal Int32 dwIFDOffset;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsIconData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool multiPage;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SaveOptionsPicData
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        internal String password;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsWsqData
    {
        internal double quantization;
        internal Int32 black;
        internal Int32 white;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsDcxData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool multiPage;
    }

    /// <summary>
    /// documentName marshals as a UTF-16 pointer because of the LPWStr attribute and
    /// CharSet.Unicode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SaveOptionsModcaData
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        internal String documentName;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool multiPage;
    }

    /// <summary>
    /// type uses LjpType directly, but method carries an LjpMethod value (0 to 2) as an Int32.
    /// comporder and predictor are raw Int32 codes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsLjpData
    {
        internal LjpType type;
        internal Int32 comporder;
        internal Int32 predictor;

        internal Int32 method;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsJlsData
    {
        internal Int32 near;
        internal Int32 interleave;
        internal Int32 maxValue;
        internal Int32 point;
    }

    /// <summary>
    /// compression and fileOrganization are enums, while loosenessCompression stays a raw Int32
    /// ahead of the four-byte invertedRegion flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsJbig2Data
    {
        internal Jbig2EncodeModeCompression compression;
        internal Jbig2FileOrganization fileOrganization;
        internal Int32 loosenessCompression;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool invertedRegion;
    }


    [StructLayout(LayoutKind.Sequential)]
    internal struct SaveOptionsPdfData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal bool swapBlackAndWhite;
        internal Compression compression;
        internal ColorSpace colorSpace;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool multiPage;
    }

    /// <summary>
    /// menu is a Menu value, which numbers from 1. Zero here names no menu.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MenuEventInfo
    {
        internal Menu menu;
        internal Tool tool;
        internal int topMenuId;
        internal int subMenuId;
        internal int user1;
        internal int user2;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ToolbarEventInfo
    {
        internal Tool tool;
        internal int user1;
        internal int user2;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ToolbarOpenEventInfo
    {
        internal IntPtr windowHandle; //HWND
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ToolbarCloseEventInfo
    {
        internal IntPtr windowHandle; //HWND
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ToolUseEventInfo
    {
        internal Tool tool;
        internal ToolAction action;
        internal Int32 x;
        internal Int32 y;
    }

    /// <summary>
    /// Holds both per-step deltas and running totals, plus an inertia vector, each as a separate
    /// int, with the phase in action.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchPanEventInfo
    {
        internal TouchPanAction action;
        internal int deltaX;
        internal int deltaY;
        internal int inertiaVectorX;
        internal int inertiaVectorY;
        internal int totalDeltaX;
        internal int totalDeltaY;
    }

    /// <summary>
    /// Three four-byte fields come before the two double coefficients.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchZoomEventInfo
    {
        internal TouchZoomAction action;
        internal int centerX;
        internal int centerY;
        internal double fZoomCoefficient;
        internal double fTotalZoomCoefficient;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchRotateEventInfo
    {
        internal TouchRotateAction action;
        internal int centerX;
        internal int centerY;
        internal double fAngle;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchPressAndTapEventInfo
    {
        internal int fingerX;   
        internal int fingerY; 
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchPressAndHoldEventInfo
    {
        internal int fingerX; 
        internal int fingerY;  
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchTwoFingerTapEventInfo
    {
        internal int fingerX1;
        internal int fingerY1; 
        internal int fingerX2; 
        internal int fingerY2; 
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TouchFlickEventInfo
    {
        internal FlickDirection flickDirection;
        internal int locationX; 
        internal int locationY; 
    }

    /// <summary>
    /// operation decodes directly to the contiguous Operation enum. error, percent and both byte
    /// counts are raw Int32 values, and done and async are four-byte bools.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ProgressEventInfo
    {
        internal Operation operation;
        internal Int32 percent;
        internal Int32 bytesProcessed;
        internal Int32 totalBytes;
        internal Int32 error;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool done;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool async;
    }

    /// <summary>
    /// One kind code plus a single Int32 payload. Reading data correctly requires switching on type
    /// first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ViewStatusEventInfo
    {
        internal IxEventViewStatusType type;
        internal Int32 data;
    }

    /// <summary>
    /// hDC is pointer-sized, so the offsets of the three Rect fields and zoomFactor shift between
    /// 32-bit and 64-bit processes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct PaintImageEventInfo
    {
        internal IntPtr hDC;
        internal Rect viewRect;
        internal Rect logicalRect;
        internal Rect updateRect;
        internal double zoomFactor;
    }

    /// <summary>
    /// printRect uses float coordinates in a RectF, while imageRect uses the Rect type. units is a
    /// GraphicsUnit laid out as an int between them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct PrintImageEventInfo
    {
        internal IntPtr hDC;
        internal RectF printRect;
        internal GraphicsUnit units;
        internal Rect imageRect;
        internal PrintType printType;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ResizedEventInfo
    {
        internal SizeWin32 newSize;
    }

    /// <summary>
    /// scrollBar is an int code and bVisible is a four-byte BOOL, so the struct is eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ScrollbarVisibleChangedEventInfo
    {
        internal int scrollBar;
        [MarshalAs(UnmanagedType.Bool)]
        internal bool bVisible;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ZoomFactorChangedEventInfo
    {
        internal double newValue;
        internal double oldValue;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ScrollEventInfo
    {
        internal int ScrollBar;
        internal int ScrollBarCode;
        internal int nDeltaX;
        internal int nDeltaY;
    }

    /// <summary>
    /// Four Int32 values in the same order as System.Drawing.Rectangle. For example, a rectangle at
    /// (10, 20) sized 30 by 40 fills x = 10, y = 20, width = 30 and height = 40, field by field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ProcessorRect
    {
        internal Int32 x;
        internal Int32 y;
        internal Int32 width;
        internal Int32 height;
    }

    /// <summary>
    /// The semicolon after the closing brace is allowed by C# and does not change the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ScrollPropertiesStructure
    {
        internal int maximum;
        internal int largeChange;
        internal int smallChange;
        internal int value;
    };

    /// <summary>
    /// photometricInterpretation is a four-byte MedicalPhotometricInterpretation, followed by the
    /// four doubles in the order intercept, slope, window center and window width.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MedicalData
    {
        internal MedicalPhotometricInterpretation photometricInterpretation;
        internal double rescaleIntercept;
        internal double rescaleSlope;
        internal double windowCenter;
        internal double windowWidth;
    }

    /// <summary>
    /// The Boolean marked as Bool is four bytes, followed by two int fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LookupTableData
    {
        [MarshalAs(UnmanagedType.Bool)]
        internal Boolean enabled;
        internal int numberOfBits;
        internal int firstValueMapped;
    }

    /// <summary>
    /// SizeF gives two float dimensions, followed by the GraphicsUnit enum. This struct is embedded
    /// inline in LoadOptionsMetafileData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ResolutionData
    {
        internal SizeF dimensions;
        internal GraphicsUnit units;
    }
}
