using System.Drawing;
using System;

namespace Drarivan.BarcodeXpressSdk
{
    /// <summary>
    /// Provides Specific information for 2D results. This information is not available for 1D barcodes.
    /// </summary>
    public class ResultInfo2D
    {
        int rowsDetected;
        int columnsDetected;
        int rows;
        int columns;
        int errorCorrectionLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultInfo2D">ResultInfo2D</see> class.
        /// </summary>
        public ResultInfo2D()
        {
            rowsDetected = 0;
            columnsDetected = 0;
            rows = 0;
            columns = 0;
            errorCorrectionLevel = 0;
        }

        /// <summary>
        ///   <para>Returns the number of rows detected in a symbol.</para>
        /// </summary>
        /// <value>
        /// The number of rows detected.
        /// </value>
        public int RowsDetected
        {
            get
            {
                return rowsDetected;
            }
        }

        /// <summary>
        ///   <para>Returns the number of columns detected in a symbol.</para>
        /// </summary>
        /// <value>
        /// The number of columns detected.
        /// </value>
        public int ColumnsDetected
        {
            get
            {
                return columnsDetected;
            }
        }

        /// <summary>
        ///   <para>Returns the number of rows that represent the entire symbol.</para>
        /// </summary>
        /// <value>
        /// The number of rows.
        /// </value>
        /// <remarks>
        /// This value may differ from 
        /// <see cref="RowsDetected">RowsDetected</see> if 
        /// BarcodeXpress was not able to find all of the rows during the detection process.
        /// </remarks>
        public int Rows
        {
            get
            {
                return rows;
            }
        }

        /// <summary>
        ///   <para>Returns the number of columns that represent the entire symbol.</para>
        /// </summary>
        /// <value>
        /// The number of columns.
        /// </value>
        /// <remarks>
        /// This value may differ from 
        /// <see cref="ColumnsDetected">ColumnsDetected</see> if 
        /// BarcodeXpress was not able to find all of the columns during the detection process.
        /// </remarks>
        public int Columns
        {
            get
            {
                return columns;
            }
        }

        /// <summary>
        /// <para>Returns the error correction level used to detect and correct any errors that occur in the data portion of two-dimensional barcode.</para>
        /// </summary>
        /// <value>
        /// The error correction level.
        /// </value>
        public int ErrorCorrectionLevel
        {
            get
            {
                return errorCorrectionLevel;
            }
        }
        
        /// <exclude/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]	
        internal BarcodeStatus FillResult(IntPtr BarcodeId, int index)
        {
            int status = 0;

            status = WorkerImports.WorkerGetResult2DRowsDetected(BarcodeId, index, out rowsDetected);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            status = WorkerImports.WorkerGetResult2DColumnsDetected(BarcodeId, index, out columnsDetected);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            status = WorkerImports.WorkerGetResult2DRows(BarcodeId, index, out rows);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            status = WorkerImports.WorkerGetResult2DColumns(BarcodeId, index, out columns);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            status = WorkerImports.WorkerGetResult2DErrorCorrectionLevel(BarcodeId, index, out errorCorrectionLevel);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            return BarcodeStatus.Status_OK;
        }
    }

    /// <summary>
    ///     <para>Holds information about the barcode read. This class can not be instantiated.
    ///    A new instance of this class is returned by the <see cref="Barcode.ReadResult">ReadResult</see>
    ///    method, or can be accessed with the
    ///    <see cref="BarcodeControl.ReadResult"></see>
    ///    method.</para>
    /// </summary>
    public class Result
    {
        Rectangle area;

        Point p1;

        Point p2;

        Point p3;

        Point p4;

        int skew;

        int confidence;

        bool validCheckSum;

        int numberCheckSumChars;

        int length;

        string barcodeValue;

        char[] barcodeData;

        byte[] barcodeDataAsByte;

        string barcodeName;

        BarcodeType barcodeType;

        ModeTransition[] modeTransitions;

        ResultInfo2D info2D;

        /// <summary>
        /// Initializes a new instance of the <see cref="Result">Result</see> class.
        /// </summary>
        public Result(){}

        /// <summary>
        /// <para>
        /// Returns a Rectangle containing the barcode's bounding area.
        /// </para>
        /// </summary>
        /// <value>
        /// The area of the barcode.
        /// </value>
        public Rectangle Area
        {
            get
            {
                return area;
            }
        }


        /// <summary>
        /// <para>
        /// Returns a Point representing the coordinates for the top left corner of a barcode.
        /// </para>
        /// </summary>
        /// <value>
        /// The first point of the barcode.
        /// </value>
        public Point Point1
        {
            get
            {
                return p1;
            }
        }

        /// <summary>
        /// <para>
        /// Returns a Point representing the coordinates for the top right corner of the barcode.
        /// </para>
        /// </summary>
        /// <value>
        /// The second point of the barcode.
        /// </value>
        public Point Point2
        {
            get
            {
                return p2;
            }
        }

        /// <summary>
        /// <para>
        /// Returns a Point containing the coordinates for the bottom left corner of the barcode.
        /// </para>
        /// </summary>
        /// <value>
        /// The third point of the barcode.
        /// </value>
        public Point Point3
        {
            get
            {
                return p3;
            }
        }

        /// <summary>
        /// <para>
        /// Returns a Point containing the coordinates for the bottom right corner of a barcode.
        /// </para>
        /// </summary>
        /// <value>
        /// The fourth point of the barcode.
        /// </value>
        public Point Point4
        {
            get
            {
                return p4;
            }
        }

        /// <summary>
        /// <para>
        /// Returns the amount of clockwise rotation of a barcode, in degrees.
        /// </para>
        /// </summary>
        /// <value>
        /// The skew of the barcode.
        /// </value>
        public int Skew
        {
            get
            {
                return skew;
            }
        }
        
        /// <summary>
        /// <para>
        /// Returns an indication of how strongly BarcodeXpress believes a barcode reading. 
        /// </para>
        /// </summary>
        /// <value>The confidence of the barcode reading.</value>
        /// <remarks>
        /// The confidence number can range from 0 up to 1000, where the highest number means
        ///  a barcode is the most likely reading.  If more than one symbology is set for the 
        /// same barcode, the one with the highest level of confidence will
        ///  correspond to the first <see cref="Result">Result</see> object in the
        /// <see cref="BarcodeReadingInformation">BarcodeReadingInformation</see> array.</remarks>
        public int Confidence
        {
            get
            {
                return confidence;
            }
        }

        /// <summary>
        /// <para>
        /// Returns whether the checksum was valid during the barcode reading process.
        /// </para>
        /// </summary>
        /// <value>
        ///   <c>True</c> if the value of the barcode's checksum is valid; otherwise, <c>false</c>.
        /// </value>
        public bool ValidCheckSum
        {
            get
            {
                return validCheckSum;
            }
        }

        /// <summary>
        /// <para>
        /// Returns the number of checksum characters found in a barcode.
        /// </para>
        /// </summary>
        /// <value>
        /// The number of characters used for the security check values.
        /// </value>
        public int NumberCheckSumChars
        {
            get
            {
                return numberCheckSumChars;
            }
        }

        /// <summary>
        /// <para>
        /// Returns the number of characters in the <see cref="BarcodeValue">BarcodeValue</see>.
        /// </para>
        /// </summary>
        /// <value>
        /// The character length of the barcode value.
        /// </value>
        public int Length
        {
            get
            {
                return length;
            }
        }
        

        /// <summary>
        /// <para>
        /// Returns the barcode value.
        /// </para>
        /// </summary>
        /// <value>
        /// The barcode value.
        /// </value>
        /// <remarks>
        /// The value is not exactly the same as input data for some symbologies. 
        /// Text values in some symbologies are converted to a more compact representation 
        /// for machine readability when encoded.<br/>
        /// <br/>
        /// For example, PostNet input data needs zip code -  2222, but barcode value is   10100011011001001010101101.</remarks>
        public string BarcodeValue
        {
            get
            {
                return barcodeValue;
            }
        }

        /// <summary>
        /// <para>
        /// Returns the barcode's .NET character value.
        /// </para>
        /// </summary>
        /// <value>
        /// The character array barcode data.
        /// </value>
        /// <remarks>
        ///     The value is an actual string as is in the barcode as opposed to <see cref="BarcodeValue">BarcodeValue</see>
        ///    which translates C-128 'new line', for example, into 0x0A. [Symbologies that support
        ///    special characters such as DataMatrix, PDF417 and QR codes use all ASCII characters
        ///    plus FNC1. FNC1 is the 0xFF byte.]</remarks>
        public char[] BarcodeData
        {
            get
            {
                return barcodeData;
            }
        }

        /// <summary>
        ///   Returns the barcode's value as bytes.
        /// </summary>
        public byte[] BarcodeDataAsByte
        {
            get
            {
                return barcodeDataAsByte;
            }
        }

        /// <summary>
        /// <para>
        /// Returns the name of the symbology that was detected during the reading process.
        /// </para>
        /// </summary>
        /// <value>The barcode name.</value>
        /// <remarks>
        /// This is returned as  a string, and will be one of the following:
        /// <list type="bullet">
        ///     <item><description>Codabar</description></item>
        ///     <item><description>DataLogic</description></item>
        ///     <item><description>IATA 2of5</description></item>
        ///     <item><description>IInverse 2of5</description></item>
        ///     <item><description>Industrial 2of5</description></item>
        ///     <item><description>Interleaved 2of5</description></item>
        ///     <item><description>Matrix 2of5</description></item>
        ///     <item><description>Code 32</description></item>
        ///     <item><description>Code 39</description></item>
        ///     <item><description>Code 93</description></item>
        ///     <item><description>Extended Code 39</description></item>
        ///     <item><description>Extended Code 93</description></item>
        ///     <item><description>Code 128</description></item>
        ///     <item><description>EAN-128</description></item>					
        ///     <item><description>EAN-13</description></item>
        ///     <item><description>EAN-8</description></item>
        ///     <item><description>UPC-A</description></item>
        ///     <item><description>UPC-E0</description></item>
        ///     <item><description>EAN/UCC Add-On 2</description></item>
        ///     <item><description>EAN/UCC Add-On 5</description></item>
        ///     <item><description>PatchCode</description></item>
        ///     <item><description>PDF417</description></item>
        ///     <item><description>PDF417 Truncated</description></item>
        ///     <item><description>Macro PDF417</description></item>
        ///     <item><description>MicroPDF417</description></item>
        ///     <item><description>Data Matrix</description></item>
        ///     <item><description>QR Code</description></item>
        ///     <item><description>Micro QR Code</description></item>
        ///     <item><description>Intelligent Mail</description></item>
        ///     <item><description>PostNet</description></item>
        ///     <item><description>USPS PLANET</description></item>
        ///     <item><description>Royal Mail (Royal Post) 4-State</description></item>
        ///     <item><description>Australian Post 4-State</description></item>
        ///     <item><description>Aztec</description></item>
        ///     <item><description>GS1 DataBar</description></item>
        /// </list>
        /// </remarks>
        public string BarcodeName
        {
            get
            {
                return barcodeName;
            }
        }

        /// <summary>
        ///   Returns the type of symbology used in the barcode.
        /// </summary>
        public BarcodeType BarcodeType
        {
            get
            {
                return barcodeType;
            }
        }

        /// <summary>
        /// Returns an array of Mode Transition information for Aztec symbols. See the Aztec encoding section of the Aztec specification for explanation.
        /// </summary>
        /// <value>
        /// The Mode Transition information for Aztec symbols.
        /// </value>
        /// <remarks>
        /// Encoded using more bits to reach the efficiency in character representation.  If all 256 characters are available in a symbol, 8 bits are required for each encoded character.
        /// Transforming the set of encoded characters to upper case uses only 4 bits.
        /// </remarks>
        public ModeTransition[] ModeTransitions
        {
            get
            {
                return modeTransitions;
            }
        }

        /// <summary>
        /// Returns information specific to 2D barcode results
        /// </summary>
        /// <value>
        /// The results information for the 2D barcode.
        /// </value>
        public ResultInfo2D Info2D
        {
            get
            {
                return info2D;
            }
        }

        /// <exclude/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]	
        internal BarcodeStatus FillResult(IntPtr BarcodeId, int index)
        {
            int status = 0;
            int posX;
            int posY;
            int width;
            int height;

            status = WorkerImports.WorkerGetResultArea(BarcodeId, index, out posX, out posY, out width, out height);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            area = new Rectangle(posX, posY, width, height);

            int pointX;
            int pointY;
            status = WorkerImports.WorkerGetResultPoint1(BarcodeId, index, out pointX, out pointY);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            p1 = new Point(pointX, pointY);

            status = WorkerImports.WorkerGetResultPoint2(BarcodeId, index, out pointX, out pointY);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            p2 = new Point(pointX, pointY);

            status = WorkerImports.WorkerGetResultPoint3(BarcodeId, index, out pointX, out pointY);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            p3 = new Point(pointX, pointY);

            status = WorkerImports.WorkerGetResultPoint4(BarcodeId, index, out pointX, out pointY);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            p4 = new Point(pointX, pointY);

            status = WorkerImports.WorkerGetResultSkew(BarcodeId, index, out skew);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            status = WorkerImports.WorkerGetResultConfidence(BarcodeId, index, out confidence);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            int vcs=0;
            status = WorkerImports.WorkerGetResultValidCheckSum(BarcodeId, index, out vcs);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            validCheckSum = (vcs==0)? false : true;

            status = WorkerImports.WorkerGetResultNumberCheckSumChars(BarcodeId, index, out numberCheckSumChars);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            status = WorkerImports.WorkerGetResultLength(BarcodeId, index, out length);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            IntPtr valuePtr;
            status = WorkerImports.WorkerGetResultValue(BarcodeId, index, out valuePtr);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            barcodeValue = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(valuePtr);

            barcodeData = new char[length];
            int j;
            char tempData;
            for (j = 0; j < length; j++)
            {
                status = WorkerImports.WorkerGetResultData(BarcodeId, index, j, out tempData);
                if (status == 0)
                {
                    barcodeData.SetValue(tempData, j);
                }
                else
                {
                    ErrorHandler.HandleBarcodeError(status);
                }
            }

            barcodeDataAsByte = new byte[length];
            int i;
            byte tempDataAsByte;
            for (i = 0; i < length; i++)
            {
                status = WorkerImports.WorkerGetResultDataAsByte(BarcodeId, index, i, out tempDataAsByte);
                if (status == 0)
                {
                    barcodeDataAsByte.SetValue(tempDataAsByte, i);                
                }
                else
                {
                    ErrorHandler.HandleBarcodeError(status);
                }
            }

            IntPtr namePtr;
            status = WorkerImports.WorkerGetResultName(BarcodeId, index, out namePtr);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }
            barcodeName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(namePtr);

            int tempType = 0;
            status = WorkerImports.WorkerGetResultType(BarcodeId, index, out tempType);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            switch (tempType)
            {
                case 0:
                    barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.UnknownBarcode;
                    break;
				case 1:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Industry2of5Barcode;
					break;
				case 2:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Interleaved2of5Barcode;
					break;
				case 4:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.IATA2of5Barcode;
					break;
				case 8:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.DataLogic2of5Barcode;
					break;
				case 16:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Invert2of5Barcode;
					break; 
				case 32:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.BCDMatrixBarcode;
					break;
				case 64:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Matrix2of5Barcode;
					break;
				case 128:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Code32Barcode;
					break;
				case 256:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Code39Barcode;
					break;
				case 512:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.CodabarBarcode;
					break;
				case 1024:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Code93Barcode;
					break;
				case 2048:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Code128Barcode;
					break;
				case 4096:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.EAN13Barcode;
					break;
				case 8192:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.EAN8Barcode;
					break;
				case 16384:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.UPCABarcode;
					break;
				case 32768:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.UPCEBarcode;
					break;
				case 65536:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Add5Barcode;
					break;
				case 131072:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Add2Barcode;
					break;
				case 262144:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.EAN128Barcode;
					break; 
				case 524288:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.PatchCodeBarcode;
					break;
				case 1048576:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.PostNetBarcode;
					break;
				case 2097152:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.PDF417Barcode;
					break;
				case 4194304:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.DataMatrixBarcode;
					break;
				case 8388608:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Code39ExtendedBarcode;
					break;
				case 16777216:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.Code93ExtendedBarcode;
					break;
				case 33554432:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.QRCodeBarcode;
					break;
				case 67108864:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.IntelligentMailBarcode;
					break;
				case 134217728:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.RoyalPost4StateBarcode;
					break;
				case 268435456:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.AustralianPost4StateBarcode;
					break;
				case 536870912:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.AztecBarcode;
					break;
				case 1073741824:
					barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.GS1DataBarBarcode;
					break;
                default:
                    barcodeType = Drarivan.BarcodeXpressSdk.BarcodeType.UnknownBarcode;
                    break;
            }

            int aztecTransitionLength = 0;
            status = WorkerImports.WorkerGetResultModeTransitionLength(BarcodeId, index, out aztecTransitionLength);
            if (status != 0)
            {
                ErrorHandler.HandleBarcodeError(status);
            }

            System.Collections.Generic.List<ModeTransition> listTransitions = new System.Collections.Generic.List<ModeTransition>();
            for (int transitionIndex = 0; transitionIndex < aztecTransitionLength; transitionIndex++)
            {
                int transitionPosition;
                int transitionMode;

                status = WorkerImports.WorkerGetResultModeTransition(BarcodeId, index, transitionIndex, out transitionPosition, out transitionMode);
                if (status != 0)
                {
                    ErrorHandler.HandleBarcodeError(status);
                }

                ModeTransition aztecTransition = new ModeTransition();
                aztecTransition.Index = transitionPosition;
                aztecTransition.ModeType = (ModeTransitionType)transitionMode;

                listTransitions.Add(aztecTransition);
            }

            modeTransitions = listTransitions.ToArray();

            info2D = new ResultInfo2D();   
   
            BarcodeStatus currentStatus = info2D.FillResult(BarcodeId, index);
            if (currentStatus != BarcodeStatus.Status_OK) { return currentStatus; }

            return BarcodeStatus.Status_OK;
        }
    }
}
