/*
 * Declares an Exception subclass whose two constructors pass a message, and optionally a causing
 * exception, straight to the base Exception.
 */
namespace Capture.Core.Data.Exceptions
{
    using System;

    public class CacheDatabaseException : Exception
    {
        public CacheDatabaseException(string message)
            :base(message)
        {
        }

        public CacheDatabaseException(string message, Exception innerException)
            :base(message, innerException)
        {
        }
    }
}
