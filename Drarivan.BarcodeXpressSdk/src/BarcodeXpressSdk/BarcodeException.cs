using System;
using System.Runtime.Serialization;

namespace Drarivan.BarcodeXpressSdk
{
    /// <summary>
    /// The exception that is thrown when the barcode worker reports an error; ErrorNumber holds its error code.
    /// </summary>
    [Serializable]
    public class BarcodeException : Exception
    {
        public BarcodeException()
        {
        }

        public BarcodeException(int errorNumber)
        {
            ErrorNumber = errorNumber;
        }

        public BarcodeException(string message)
            : base(message)
        {
        }

        public BarcodeException(int errorNumber, string message)
            : base(message)
        {
            ErrorNumber = errorNumber;
        }

        public BarcodeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected BarcodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public int ErrorNumber { get; private set; }
    }

    /// <summary>
    /// The exception that is thrown when the worker runs out of memory.
    /// </summary>
    [Serializable]
    public sealed class OutOfMemoryException : BarcodeException
    {
        public OutOfMemoryException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private OutOfMemoryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when a parameter is invalid.
    /// </summary>
    [Serializable]
    public sealed class InvalidParameterException : BarcodeException
    {
        public InvalidParameterException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InvalidParameterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when a parameter is out of range.
    /// </summary>
    [Serializable]
    public sealed class ParameterOutOfRangeException : BarcodeException
    {
        public ParameterOutOfRangeException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private ParameterOutOfRangeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the bitmap is invalid.
    /// </summary>
    [Serializable]
    public sealed class InvalidBitmapException : BarcodeException
    {
        public InvalidBitmapException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InvalidBitmapException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the bitmap cannot be read.
    /// </summary>
    [Serializable]
    public sealed class UnableReadBitmapException : BarcodeException
    {
        public UnableReadBitmapException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private UnableReadBitmapException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the barcode type is not supported.
    /// </summary>
    [Serializable]
    public sealed class UnsupportBarcodeTypeException : BarcodeException
    {
        public UnsupportBarcodeTypeException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private UnsupportBarcodeTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when an index is invalid.
    /// </summary>
    [Serializable]
    public sealed class InvalidIndexException : BarcodeException
    {
        public InvalidIndexException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InvalidIndexException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when an invalid barcode value is set.
    /// </summary>
    [Serializable]
    public sealed class InvalidBarcodeValueException : BarcodeException
    {
        public InvalidBarcodeValueException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InvalidBarcodeValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the barcode width is insufficient.
    /// </summary>
    [Serializable]
    public sealed class InsufficientWidthException : BarcodeException
    {
        public InsufficientWidthException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InsufficientWidthException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the barcode height is insufficient.
    /// </summary>
    [Serializable]
    public sealed class InsufficientHeightException : BarcodeException
    {
        public InsufficientHeightException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InsufficientHeightException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when a UPC-E barcode cannot be created.
    /// </summary>
    [Serializable]
    public sealed class UnableCreateUPCEException : BarcodeException
    {
        public UnableCreateUPCEException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private UnableCreateUPCEException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the license is invalid.
    /// </summary>
    [Serializable]
    public sealed class InvalidLicenseException : BarcodeException
    {
        public InvalidLicenseException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InvalidLicenseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the worker times out.
    /// </summary>
    [Serializable]
    public sealed class TimeoutErrorException : BarcodeException
    {
        public TimeoutErrorException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private TimeoutErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when no image is available.
    /// </summary>
    [Serializable]
    public sealed class ImageNotAvailableException : BarcodeException
    {
        public ImageNotAvailableException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private ImageNotAvailableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the worker fails internally.
    /// </summary>
    [Serializable]
    public sealed class InternalErrorException : BarcodeException
    {
        public InternalErrorException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InternalErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the area is outside the required range.
    /// </summary>
    [Serializable]
    public sealed class InvalidAreaException : BarcodeException
    {
        public InvalidAreaException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private InvalidAreaException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when PDF417 encoding fails.
    /// </summary>
    [Serializable]
    public sealed class PDF417EncodingException : BarcodeException
    {
        public PDF417EncodingException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private PDF417EncodingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the row count is invalid for the barcode type.
    /// </summary>
    [Serializable]
    public sealed class RowCountException : BarcodeException
    {
        public RowCountException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private RowCountException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the column count is invalid for the barcode type.
    /// </summary>
    [Serializable]
    public sealed class ColumnCountException : BarcodeException
    {
        public ColumnCountException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private ColumnCountException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when the barcode data is too large for the symbol size.
    /// </summary>
    [Serializable]
    public sealed class LargeDataSizeException : BarcodeException
    {
        public LargeDataSizeException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        private LargeDataSizeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
