/*
 * One piece of a batch upload: Data with its Position in the stream named by StreamID, plus the
 * batch's identity, hash and total size. Position and BatchSize are long.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;

namespace WebCapture.Contracts
{
    public interface IChunkedUpload
    {
        Guid StreamID { get; set; }
        long Position { get; set; }
        ReleaseTarget Target { get; set; }
        byte[] Data { get; set; }
        string BatchName { get; set; }
        Guid BatchID { get; set; }
        string BatchHash { get; set; }
        long BatchSize { get; set; }
    }
}
