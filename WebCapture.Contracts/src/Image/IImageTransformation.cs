/*
 * Writes a transformed image to outStream, is labelled thumbnail or preview, and returns a success
 * flag.
 */
using WebCapture.Contracts.Events;
using System.IO;

namespace WebCapture.Contracts.Image
{
    public interface IImageTransformation
    {
        ImageTransmittedQuality ImageType { get; set; }
        bool Transform(IImage image, Stream outStream);
    }
}
