/*
 * Turns a worker Result into the SDK's exception. The sender is the object or the type that made
 * the call: errors of ImageX and ImageXData raise ImageXException, errors of a Processor raise
 * ProcessorException, and all others ImagXpressException. Without a message of its own, the
 * exception says which Result the worker gave.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    internal static class ErrorHandler
    {
        internal static void HandleError(Result result)
        {
            HandleError(null, result, null, null);
        }

        internal static void HandleError(object sender, Result result)
        {
            HandleError(sender, result, null, null);
        }

        internal static void HandleError(object sender, Result result, string message)
        {
            HandleError(sender, result, message, null);
        }

        internal static void HandleError(object sender, Result result, string message, Exception innerException)
        {
            if (message == null)
                message = "ImagXpress error " + (int)result + ": " + result;
            Type type = sender as Type ?? (sender == null ? null : sender.GetType());
            if (type == typeof(ImageX) || type == typeof(ImageXData))
                throw new ImageXException(result, message, innerException);
            if (type == typeof(Processor))
                throw new ProcessorException(result, message, innerException);
            throw new ImagXpressException(result, message, innerException);
        }
    }
}
