/*
 * Defines an internal exception for errors reported by the worker, in its own namespace. Its three
 * constructors only pass the message and inner exception on to Exception and add no fields.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Drarivan.Loader.Net
{
    ///<summary>
    /// Generic exception for errors reported by the Worker.
    ///</summary>
    [Serializable()]
    class WorkerLoaderException : Exception, ISerializable
    {
        public WorkerLoaderException()
            : base()
        { }

        public WorkerLoaderException(string message)
            : base(message)
        { }

        public WorkerLoaderException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
