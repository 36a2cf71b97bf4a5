/*
 * Reads barcodes from images through a native engine instance that is identified by a handle. Each
 * Analyze overload hands pixels or a DIB handle to the engine, which reports how many barcodes it
 * found. A Result is then filled for each index 0 to count-1 from the same handle. The properties
 * get and set engine options on that handle. A nonzero native status goes to
 * ErrorHandler.HandleBarcodeError, which throws, so no getter returns a value after a failed call.
 * BarcodeTypes converts between an array of BarcodeType and a 32-bit mask with one bit per type.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Drarivan.HdibMethods;

namespace Drarivan.BarcodeXpressSdk
{
	/// <summary>
	/// Summary description for Reader.
	/// </summary>
	public class Reader
	{
        /// <summary>
        /// The native instance handle shared by every call in this class. The constructor
        /// overwrites it, and this class neither creates nor releases it.
        /// </summary>
        private IntPtr BarcodeId = new IntPtr();

        public Reader(IntPtr instanceID)
		{
            BarcodeId = instanceID;
        }

        /// <summary>
        /// Accepts only 1bpp indexed, 8bpp indexed and 24bpp RGB bitmaps. The pixels are read in
        /// place through LockBits and are not copied first.
        /// </summary>
        public Result[] Analyze(Bitmap bitmap)
        {
            int retVal = 0;
            int OUT_arrayCount = 0;

            // The null check must come first because the palette is read on the next lines.
            if(bitmap == null)
                throw new ArgumentNullException("bitmap");
            
            int wantInverted = 0;
            int theType = 0;
            // The palette is passed to the engine as ARGB ints alongside the pixels. A 24bpp
            // bitmap has no palette entries, so it sends an empty array and a length of 0.
            int[] pixelArray = new int[bitmap.Palette.Entries.Length];
            for (int i = 0; i < pixelArray.Length; i++)
                pixelArray[i] = bitmap.Palette.Entries[i].ToArgb();

            switch (bitmap.PixelFormat)
                {
                    case PixelFormat.Format1bppIndexed:
                            theType = 1;
                            // For 1bpp images, wantInverted is set when palette entry 0 is
                            // brighter than entry 1. For example, {White, Black} gives brightness
                            // 1.0 > 0.0, so the flag is 1, while {Black, White} leaves it 0.
                            Color col1 = (Color)bitmap.Palette.Entries.GetValue(0);
                            Color col2 = (Color)bitmap.Palette.Entries.GetValue(1);
                            if(col1.GetBrightness() > col2.GetBrightness())
                                wantInverted = 1;
                            break;

                    case PixelFormat.Format8bppIndexed:
                            theType = 8;
                            break;

                    case PixelFormat.Format24bppRgb:
                            theType = 24;
                            break;

                    default:
                        // Error 9003 maps to InvalidBitmapException. HandleBarcodeError throws for
                        // every code, so the empty array is not returned.
                        ErrorHandler.HandleBarcodeError(9003);
                        return new Result[0];
                }

            Rectangle rect = new Rectangle( 0, 0, bitmap.Width, bitmap.Height);
            // The whole bitmap is locked in its own pixel format so that Scan0 and Stride describe
            // its rows as stored. The lock must stay held until the native call has returned.
            BitmapData bmpData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);

            // Sends the height, width, stride, invert flag, pixel pointer, bits per pixel (1, 8 or
            // 24) and palette. OUT_arrayCount receives the number of barcodes found.
            retVal = WorkerImports.WorkerAnalyzeBarcodeBitmap(BarcodeId, bmpData.Height, bitmap.Width, bmpData.Stride, wantInverted, bmpData.Scan0, out OUT_arrayCount, theType, pixelArray, pixelArray.Length );
            // Unlocking comes before the status check, so a failing status still leaves the bitmap
            // unlocked before the exception is thrown.
            bitmap.UnlockBits(bmpData);

            if(retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);

            // The array length equals the reported count, so a count of 0 yields an empty array
            // rather than null.
            Result[] results = new Result[OUT_arrayCount];

            for (int ii = 0; ii < OUT_arrayCount; ii++)
			{
				Result barcodeResult = new Result();

				// FillResult gets the same handle plus the index, so results are read after the
				// analyze call on that handle and in index order.
				barcodeResult.FillResult(BarcodeId, ii);

				results.SetValue(barcodeResult, ii);
			}

            return results;
        }

        /// <summary>
        /// The DIB handle is passed straight to the engine, and no pixel-format check is made here,
        /// unlike the Bitmap overload.
        /// </summary>
        public Result[] Analyze(IntPtr hdIB)
        {
            int retVal = 0;
            int OUT_arrayCount = 0;

            retVal = WorkerImports.WorkerAnalyzeBarcode(BarcodeId, hdIB, out OUT_arrayCount);
            if(retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);

            Result[] results = new Result[OUT_arrayCount];
			for(int ii=0; ii<OUT_arrayCount; ii++)
			{   
                Result barcodeResult = new Result();

				barcodeResult.FillResult(BarcodeId, ii);

				results.SetValue(barcodeResult,ii);
			}

            return results;
        }

        /// <summary>
        /// IL-DMA Compatible routine to read barcodes in an IL-DMA compatible environment.  Accepts any type of Drarivan Image Object as well as an HDIB pointer.
        /// </summary>
        public Result[] Analyze(object Target)
        {
            // Wraps the IntPtr overload in a delegate and gives it with Target to
            // HdibMethods.ApplyTo, returning whatever Result[] that produces.
            return HdibMethods.HdibMethods.ApplyTo<Result[]>(delegate(IntPtr x) { return Analyze(x); }, Target);
        }

        public Boolean AppendCheckSum
        {
            // The engine reports 0 or nonzero. Convert.ToBoolean maps any nonzero value to true,
            // and the setter sends 1 for true and 0 for false.
            get
            {
                int retVal = 0;
                int returnVal = 0;
    
                retVal = WorkerImports.WorkerGetAppendCheckSum(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return Convert.ToBoolean(returnVal);
            }

            set
            {
                int retVal = 0;
                retVal = WorkerImports.WorkerSetAppendCheckSum(BarcodeId, Convert.ToInt32(value));
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public int MaximumBarcodes
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;
    
                // The value comes from the engine unchanged. Any range rules are applied natively
                // and surface only as a nonzero status.
                retVal = WorkerImports.WorkerGetMaximumBarcodes(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return returnVal;
            }

            set
            {
                int retVal = 0;
                // No range check happens here. Out-of-range values are left for the engine to
                // report through its status code.
                retVal = WorkerImports.WorkerSetMaximumBarcodes(BarcodeId, value);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public int MinimumBarcodeSize
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;
    
                retVal = WorkerImports.WorkerGetMinimumBarcodeSize(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return returnVal;
            }

            set
            {
                int retVal = 0;
                retVal = WorkerImports.WorkerSetMinimumBarcodeSize(BarcodeId, value);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public InkColorInfo InkColor
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;
    
                retVal = WorkerImports.WorkerGetInkColor(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                // The int is cast to the enum without checking that it is a defined member, so an
                // unknown engine value passes through as a bare number.
                return (InkColorInfo)returnVal;
            }

            set
            {
                int retVal = 0;
                // Convert.ToInt32 on the enum sends its underlying integer value.
                retVal = WorkerImports.WorkerSetInkColor(BarcodeId, Convert.ToInt32(value));
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public Boolean IncludeControlCharacters
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;
    
                retVal = WorkerImports.WorkerGetIncludeControlCharacters(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
				return Convert.ToBoolean(returnVal);
            }

            set
            {
                int retVal = 0;
                retVal = WorkerImports.WorkerSetIncludeControlCharacters(BarcodeId, Convert.ToInt32(value));
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public OrientationInfo Orientation
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;

                retVal = WorkerImports.WorkerGetOrientation(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
				// As with InkColor, the engine's int is cast to OrientationInfo without a
				// defined-value check.
				return (OrientationInfo)returnVal;
            }

            set
            {
                int retVal = 0;
                retVal = WorkerImports.WorkerSetOrientation(BarcodeId, Convert.ToInt32(value));
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public Boolean ReturnPossibleBarcodes
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;

                retVal = WorkerImports.WorkerGetReturnPossibleBarcodes(BarcodeId, out returnVal);
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
				// Nonzero means true here, following the same 0/1 convention as the other Boolean
				// options.
				return Convert.ToBoolean(returnVal);
            }

            set
            {
                int retVal = 0;
                retVal = WorkerImports.WorkerSetReturnPossibleBarcodes(BarcodeId, Convert.ToInt32(value));
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        public Rectangle Area
        {
            get
            {
                int retVal = 0;
                int left = 0;
                int top =0;
                int width = 0;
                int height = 0;

                // The engine reports the area as left, top, width and height, which map directly
                // onto the Rectangle's X, Y, Width and Height.
                retVal = WorkerImports.WorkerGetArea(BarcodeId, out left, out top, out width, out height );
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);

                return new Rectangle(left, top, width, height);
            }

            set
            {
                int retVal = 0;
                // The Rectangle is unpacked in the same order, and no validation is done here.
                retVal = WorkerImports.WorkerSetArea(BarcodeId, value.X, value.Y, value.Width, value.Height );
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }

        }

        /// <summary>
        /// Bit i of the engine's mask selects one barcode type. For example, 2304 = 256 + 2048
        /// yields [Code39Barcode, Code128Barcode], listed in ascending bit order.
        /// </summary>
        public System.Array BarcodeTypes
        {
            get
            {
                int retVal = 0;
                int typeFlag;
				
                retVal = WorkerImports.WorkerGetBarcodeTypes(BarcodeId, out typeFlag);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);

                int index = 0;
                int i;
                // This is a scratch array with 32 slots, one per bit tested, so index can never
                // run past its end.
                System.Array possibleTypes = new BarcodeType[32];

                for(i = 0;  i < possibleTypes.Length; i++)
                {
                    // The masked value is either 0 or exactly 1 << i, so each case label is a
                    // single power of two. A value of 0 matches no case, and bit 31 has no case,
                    // so it is ignored.
                    switch(typeFlag & (1 << i))
                    {
                        case 1:
                            possibleTypes.SetValue(BarcodeType.Industry2of5Barcode, index);
                            index++;
                            break;

                        case 2:
                            possibleTypes.SetValue(BarcodeType.Interleaved2of5Barcode, index);
                            index++;
                            break;

                        case 4:
                            possibleTypes.SetValue(BarcodeType.IATA2of5Barcode, index);
                            index++;
                            break;

                        case 8:
                            possibleTypes.SetValue(BarcodeType.DataLogic2of5Barcode, index);
                            index++;
                            break;

                        case 16:
                            possibleTypes.SetValue(BarcodeType.Invert2of5Barcode, index);
                            index++;
                            break;

                        case 32:
                            possibleTypes.SetValue(BarcodeType.BCDMatrixBarcode, index);
                            index++;
                            break;

                        case 64:
                            possibleTypes.SetValue(BarcodeType.Matrix2of5Barcode, index);
                            index++;
                            break;

                        case 128:
                            possibleTypes.SetValue(BarcodeType.Code32Barcode, index);
                            index++;
                            break;

                        case 256:
                            possibleTypes.SetValue(BarcodeType.Code39Barcode, index);
                            index++;
                            break;

                        case 512:
                            possibleTypes.SetValue(BarcodeType.CodabarBarcode, index);
                            index++;
                            break;

                        case 1024:
                            possibleTypes.SetValue(BarcodeType.Code93Barcode, index);
                            index++;
                            break;

                        case 2048:
                            possibleTypes.SetValue(BarcodeType.Code128Barcode, index);
                            index++;
                            break;

                        case 4096:
                            possibleTypes.SetValue(BarcodeType.EAN13Barcode, index);
                            index++;
                            break;

                        case 8192:
                            possibleTypes.SetValue(BarcodeType.EAN8Barcode, index);
                            index++;
                            break;

                        case 16384:
                            possibleTypes.SetValue(BarcodeType.UPCABarcode, index);
                            index++;
                            break;

                        case 32768:
                            possibleTypes.SetValue(BarcodeType.UPCEBarcode, index);
                            index++;
                            break;

                        case 65536:
                            possibleTypes.SetValue(BarcodeType.Add5Barcode, index);
                            index++;
                            break;

                        case 131072:
                            possibleTypes.SetValue(BarcodeType.Add2Barcode, index);
                            index++;
                            break;

                        case 262144:
                            possibleTypes.SetValue(BarcodeType.EAN128Barcode, index);
                            index++;
                            break;

                        case 524288:
                            possibleTypes.SetValue(BarcodeType.PatchCodeBarcode, index);
                            index++;
                            break;

                        case 1048576:
                            possibleTypes.SetValue(BarcodeType.PostNetBarcode, index);
                            index++;
                            break;

                        case 2097152:
                            possibleTypes.SetValue(BarcodeType.PDF417Barcode, index);
                            index++;
                            break;

                        case 4194304:
                            possibleTypes.SetValue(BarcodeType.DataMatrixBarcode, index);
                            index++;
                            break;

                        case 8388608:
                            possibleTypes.SetValue(BarcodeType.Code39ExtendedBarcode, index);
                            index++;
                            break;

                        case 16777216:
                            possibleTypes.SetValue(BarcodeType.Code93ExtendedBarcode, index);
                            index++;
                            break;

                        case 33554432:
                            possibleTypes.SetValue(BarcodeType.QRCodeBarcode, index);
                            index++;
                            break;

                        case 67108864:
                            possibleTypes.SetValue(BarcodeType.IntelligentMailBarcode, index);
                            index++;
                            break;

                        case 134217728:
                            possibleTypes.SetValue(BarcodeType.RoyalPost4StateBarcode, index);
                            index++;
                            break;

                        case 268435456:
                            possibleTypes.SetValue(BarcodeType.AustralianPost4StateBarcode, index);
                            index++;
                            break;

                        case 536870912:
                            possibleTypes.SetValue(BarcodeType.AztecBarcode, index);
                            index++;
                            break;

						case 1073741824:
							possibleTypes.SetValue(BarcodeType.GS1DataBarBarcode, index);
							index++;
							break;
                    }
                }
                
                // An empty mask returns a one-element array holding UnknownBarcode, never an empty
                // array.
                if(index == 0)
                {
                    possibleTypes.SetValue(BarcodeType.UnknownBarcode, 0);
                    index = 1;
                }

                // Trims the scratch array down to the number of types actually found.
                System.Array returnArray = new BarcodeType[index];
                System.Array.Copy(possibleTypes, 0, returnArray, 0, index);

                return returnArray;
            }

            set
            {
                int retVal = 0;
                int typeFlag = 0;

                // A null array is reported as error 9001, which ErrorHandler turns into
                // InvalidParameterException.
                if(value == null)
                {
                    ErrorHandler.HandleBarcodeError(9001);
                    return;
                }

                // Only the first dimension is read.
                int arrayLength = value.GetLength(0);
                for(int i = 0; i < arrayLength; i++)
                {
                    BarcodeType type = (BarcodeType)value.GetValue(i);

                    // Types are combined with OR. Duplicates therefore change nothing, and a type
                    // with no case here (such as UnknownBarcode) adds no bit. For example,
                    // [EAN13Barcode, UPCABarcode] gives 4096 | 16384 = 20480.
                    switch(type)
                    {
                        case BarcodeType.Industry2of5Barcode:
                            typeFlag |= 1;
                            break;

                        case BarcodeType.Interleaved2of5Barcode:
                            typeFlag |= 2;
                            break;

                        case BarcodeType.IATA2of5Barcode:
                            typeFlag |= 4;
                            break;

                        case BarcodeType.DataLogic2of5Barcode:
                            typeFlag |= 8;
                            break;

                        case BarcodeType.Invert2of5Barcode:
                            typeFlag |= 16;
                            break;

                        case BarcodeType.BCDMatrixBarcode:
                            typeFlag |= 32;
                            break;

                        case BarcodeType.Matrix2of5Barcode:
                            typeFlag |= 64;
                            break;

                        case BarcodeType.Code32Barcode:
                            typeFlag |= 128;
                            break;

                        case BarcodeType.Code39Barcode:
                            typeFlag |= 256;
                            break;

                        case BarcodeType.CodabarBarcode:
                            typeFlag |= 512;
                            break;

                        case BarcodeType.Code93Barcode:
                            typeFlag |= 1024;
                            break;

                        case BarcodeType.Code128Barcode:
                            typeFlag |= 2048;
                            break;

                        case BarcodeType.EAN13Barcode:
                            typeFlag |= 4096;
                            break;

                        case BarcodeType.EAN8Barcode:
                            typeFlag |= 8192;
                            break;

                        case BarcodeType.UPCABarcode:
                            typeFlag |= 16384;
                            break;

                        case BarcodeType.UPCEBarcode:
                            typeFlag |= 32768;
                            break;

                        case BarcodeType.Add5Barcode:
                            typeFlag |= 65536;
                            break;

                        case BarcodeType.Add2Barcode:
                            typeFlag |= 131072;
                            break;

                        case BarcodeType.EAN128Barcode:
                            typeFlag |= 262144;
                            break;

                        case BarcodeType.PatchCodeBarcode:
                            typeFlag |= 524288;
                            break;

                        case BarcodeType.PostNetBarcode:
                            typeFlag |= 1048576;
                            break;

                        case BarcodeType.PDF417Barcode:
                            typeFlag |= 2097152;
                            break;

                        case BarcodeType.DataMatrixBarcode:
                            typeFlag |= 4194304;
                            break;

                        case BarcodeType.Code39ExtendedBarcode:
                            typeFlag |= 8388608;
                            break;

                        case BarcodeType.Code93ExtendedBarcode:
                            typeFlag |= 16777216;
                            break;

                        case BarcodeType.QRCodeBarcode:
                            typeFlag |= 33554432;
                            break;

                        case BarcodeType.IntelligentMailBarcode:
                            typeFlag |= 67108864;
                            break;

                        case BarcodeType.RoyalPost4StateBarcode:
                            typeFlag |= 134217728;
                            break;

                        case BarcodeType.AustralianPost4StateBarcode:
                            typeFlag |= 268435456;
                            break;

                        case BarcodeType.AztecBarcode:
                            typeFlag |= 536870912;
                            break;

						case BarcodeType.GS1DataBarBarcode:
							typeFlag |= 1073741824;
							break;
                    }
                }

                // An empty array reaches this call with a mask of 0.
                retVal = WorkerImports.WorkerSetBarcodeTypes(BarcodeId, typeFlag);
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

        /// <summary>
        /// Enables CPU optimization.
        /// </summary>
        /// <returns></returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Boolean CPUOptimizationEnabled
        {
            get
            {
                int retVal = 0;
                int returnVal = 0;

                // The property is hidden from the editor through EditorBrowsable, but it follows
                // the same 0/nonzero Boolean convention.
                retVal = WorkerImports.WorkerGetCPUOptimizationEnabled(BarcodeId, out returnVal);
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return Convert.ToBoolean(returnVal);
            }

            set
            {
                int retVal = 0;
				retVal = WorkerImports.WorkerSetCPUOptimizationEnabled(BarcodeId, Convert.ToInt32(value));
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
            }
        }

		#region New for 12.0

		/// <summary>
		/// Controls how Australian Post 4-State Barcodes are decoded.
		/// </summary>
        public AustralianPostCustomDecodeType AustralianPostCustomDecodeMode
		{
			get
			{
                int retVal = 0;
                int returnVal = 0;

                retVal = WorkerImports.WorkerGetAustralianPostCustomDecodeMode(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                // The engine's int is cast to AustralianPostCustomDecodeType without checking that
                // it is a defined member.
                return (AustralianPostCustomDecodeType)returnVal;
			}
			set
			{
                int retVal = 0;
                retVal = WorkerImports.WorkerSetAustralianPostCustomDecodeMode(BarcodeId, Convert.ToInt32(value));
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
			}
		}

		/// <summary>
		/// Determines how far the engine will look for barcode matches.
		/// </summary>
		public int ScanDistance
		{
			get
			{
                int retVal = 0;
                int returnVal = 0;

                // ScanDistance is backed by the engine's get/set trace distance pair.
                retVal = WorkerImports.WorkerGetTraceDistance(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return returnVal;
			}
			set
			{
                int retVal = 0;
                // The value is passed through unchanged, and any limits come back from the engine
                // as a nonzero status.
                retVal = WorkerImports.WorkerSetTraceDistance(BarcodeId, value);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
			}
		}

		/// <summary>
		/// Converts to grayscale image before scanning.
		/// This can help dramatically in cases where a large number of possible Barcodes are present in an image.
		/// However, this process may cause Barcodes in 24bpp images to be misread.  Use with caution.
		/// </summary>
		public Boolean GrayscaleProcessing
		{
			get
			{
                int retVal = 0;
                int returnVal = 0;

                // Nonzero from the engine reads as true.
                retVal = WorkerImports.WorkerGetGrayscaleProcessing(BarcodeId, out returnVal);
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
				return Convert.ToBoolean(returnVal);
			}
			set
			{
                int retVal = 0;
				// Sends 1 to enable grayscale conversion before scanning and 0 to disable it.
				retVal = WorkerImports.WorkerSetGrayscaleProcessing(BarcodeId, Convert.ToInt32(value));
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
			}
		}
		#endregion

    }
}
