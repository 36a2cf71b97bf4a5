/*
 * Image with a Guid, a readable Stream and an existence check.
 */
using System;
using System.IO;

namespace WebCapture.Contracts.Image
{
    public interface IImage
    {
        Stream GetStream();
        Guid ImageUUID { get; }
        bool Exists();
    }
}
