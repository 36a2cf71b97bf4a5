using System;
using System.Globalization;
using System.Resources;
using System.Runtime.Serialization;
using System.Threading;
using Drarivan.BarcodeXpressSdk;

namespace Drarivan.BarcodeXpressSdk
{
    /// <summary>
    /// The exception that is thrown when a invalid error correction level is given.
    /// </summary>
    [Serializable]
    public sealed class InvalidErrorCorrectionLevelException : BarcodeException
    {
        ///<summary>
        /// Default Constructor.
        ///</summary>
        public InvalidErrorCorrectionLevelException()
        {
        }

        ///<summary>
        /// Constructor which specifies a errorNumber.
        ///</summary>
        public InvalidErrorCorrectionLevelException(int errorNumber)
            : base(errorNumber)
        {
        }

        ///<summary>
        /// Constructor which specifies a message.
        ///</summary>
        public InvalidErrorCorrectionLevelException(string message)
            : base(message)
        {
        }

        ///<summary>
        /// Constructor which specifies a errorNumber and message.
        ///</summary>
        public InvalidErrorCorrectionLevelException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        ///<summary>
        /// Constructor which specifies a message and a inner Exception.
        ///</summary>
        public InvalidErrorCorrectionLevelException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        ///<summary>
        /// Deserialization Constructor.
        ///</summary>
        private InvalidErrorCorrectionLevelException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when a error correction level is given that is too high.
    /// </summary>
    [Serializable]
    public sealed class ErrorCorrectionLevelTooHighException : BarcodeException
    {
        ///<summary>
        /// Default Constructor.
        ///</summary>
        public ErrorCorrectionLevelTooHighException()
        {
        }

        ///<summary>
        /// Constructor which specifies a errorNumber.
        ///</summary>
        public ErrorCorrectionLevelTooHighException(int errorNumber)
            : base(errorNumber)
        {
        }

        ///<summary>
        /// Constructor which specifies a message.
        ///</summary>
        public ErrorCorrectionLevelTooHighException(string message)
            : base(message)
        {
        }

        ///<summary>
        /// Constructor which specifies a errorNumber and message.
        ///</summary>
        public ErrorCorrectionLevelTooHighException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        ///<summary>
        /// Constructor which specifies a message and a inner Exception.
        ///</summary>
        public ErrorCorrectionLevelTooHighException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        ///<summary>
        /// Deserialization Constructor.
        ///</summary>
        private ErrorCorrectionLevelTooHighException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when there is an error encountered while parsing the stream.
    /// </summary>
    [Serializable]
    public sealed class StreamParseErrorException : BarcodeException
    {
        ///<summary>
        /// Default Constructor.
        ///</summary>
        public StreamParseErrorException()
        {
        }

        ///<summary>
        /// Constructor which specifies a errorNumber.
        ///</summary>
        public StreamParseErrorException(int errorNumber)
            : base(errorNumber)
        {
        }

        ///<summary>
        /// Constructor which specifies a message.
        ///</summary>
        public StreamParseErrorException(string message)
            : base(message)
        {
        }

        ///<summary>
        /// Constructor which specifies a errorNumber and message.
        ///</summary>
        public StreamParseErrorException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        ///<summary>
        /// Constructor which specifies a message and a inner Exception.
        ///</summary>
        public StreamParseErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        ///<summary>
        /// Deserialization Constructor.
        ///</summary>
        private StreamParseErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    internal class ErrorHandler
    {
        private ErrorHandler()
        {
        }

        public static void HandleBarcodeError(int errorNumber)
        {
            string exceptionMessage;
            CultureInfo us;

            switch (errorNumber)
            {
                case 9000:
                    throw new BarcodeXpressSdk.OutOfMemoryException(errorNumber, "Out of Memory");

                case 9001:
                    throw new BarcodeXpressSdk.InvalidParameterException(errorNumber, "Invalid Parameter");

                case 9002:
                    throw new BarcodeXpressSdk.ParameterOutOfRangeException(errorNumber, "Parameter out of range");

                case 9003:
                    throw new BarcodeXpressSdk.InvalidBitmapException(errorNumber, "Invalid bitmap");

                case 9004:
                    throw new BarcodeXpressSdk.UnableReadBitmapException(errorNumber, "Unable to read bitmap");

                case 9005:
                    throw new BarcodeXpressSdk.UnsupportBarcodeTypeException(errorNumber, "Unsupported barcode type");

                case 9006:
                    throw new BarcodeXpressSdk.InvalidIndexException(errorNumber, "Invalid index");

                case 9007:
                    throw new BarcodeXpressSdk.InvalidBarcodeValueException(errorNumber, "Invalid Barcode value set");

                case 9008:
                    throw new BarcodeXpressSdk.InsufficientWidthException(errorNumber, "Insufficient Barcode width");

                case 9009:
                    throw new BarcodeXpressSdk.InsufficientHeightException(errorNumber, "Insufficient Barcode height");

                case 9010:
                    throw new BarcodeXpressSdk.UnableCreateUPCEException(errorNumber, "Unable to create UPC-E Barcode");

                case 9011:
                      throw new BarcodeXpressSdk.InvalidLicenseException(errorNumber, "Invalid license");
                
                case 9012:
                    throw new BarcodeXpressSdk.TimeoutErrorException(errorNumber, "Timeout Error");

                case 9013:
                    throw new BarcodeXpressSdk.ImageNotAvailableException(errorNumber, "Image not available");

                case 9014:
                    throw new BarcodeXpressSdk.InternalErrorException(errorNumber, "Internal Error");

                case 9015:
                    throw new BarcodeXpressSdk.InvalidAreaException(errorNumber, "Area is outside required range");

                case 9100:
                    throw new BarcodeXpressSdk.PDF417EncodingException(errorNumber, "PDF417 encoding error");

                case 9101:
                    throw new BarcodeXpressSdk.RowCountException(errorNumber, "Invalid row count for the barcode type");

                case 9102:
                    throw new BarcodeXpressSdk.ColumnCountException(errorNumber, "Invalid column count for the barcode type");

                case 9104:
                    throw new BarcodeXpressSdk.LargeDataSizeException(errorNumber, "Barcode data too large for the barcode symbol size");

                case 9105:
                    throw new BarcodeXpressSdk.InvalidErrorCorrectionLevelException(errorNumber, "Error correction level is invalid");

                case 9106:
                    throw new BarcodeXpressSdk.ErrorCorrectionLevelTooHighException(errorNumber, "Error correction level is too high, will not fit in barcode symbol with the data");

                case 9200:
                    throw new BarcodeXpressSdk.StreamParseErrorException(errorNumber, "An error was encounted while parsing the stream");

                default:
                    us = new CultureInfo("");
                    exceptionMessage = errorNumber.ToString(us);
                    throw new BarcodeXpressSdk.BarcodeException(errorNumber, "General Barcode error  --> " + exceptionMessage);

            }

        }

    }
}
