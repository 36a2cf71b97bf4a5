/*
 * The exceptions of the imaging SDK. ImagXpressException carries the worker's Result code;
 * ImageXException and ProcessorException narrow it to errors of an image and of a processor, so a
 * caller can catch all three as ImagXpressException. ErrorHandler picks the class by the sender.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// The exception that is thrown when the imaging SDK reports an error.
    /// </summary>
    public class ImagXpressException : Exception
    {
        public ImagXpressException(string message)
            : base(message)
        {
        }

        public ImagXpressException(Result result, string message)
            : this(result, message, null)
        {
        }

        public ImagXpressException(Result result, string message, Exception innerException)
            : base(message, innerException)
        {
            Result = result;
        }

        /// <summary>
        /// Gets the worker's error code.
        /// </summary>
        public Result Result { get; private set; }
    }

    /// <summary>
    /// The exception that is thrown when an operation on an ImageX fails.
    /// </summary>
    public class ImageXException : ImagXpressException
    {
        public ImageXException(string message)
            : base(message)
        {
        }

        public ImageXException(Result result, string message)
            : base(result, message)
        {
        }

        public ImageXException(Result result, string message, Exception innerException)
            : base(result, message, innerException)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when an operation of a Processor fails.
    /// </summary>
    public class ProcessorException : ImagXpressException
    {
        public ProcessorException(string message)
            : base(message)
        {
        }

        public ProcessorException(Result result, string message, Exception innerException)
            : base(result, message, innerException)
        {
        }
    }
}
