/*
 * Result of one chunk transfer: the stream Guid, the HTTP status code, a success flag and any
 * exception.
 */
using System;
using System.Net;

namespace WebCapture.Contracts
{
    public interface IChunkResponse
    {
        Guid StreamID { get; set; }
        HttpStatusCode StatusCode { get; set; }
        bool IsSuccess { get; set; }
        Exception Ex { get; set; }
    }
}
