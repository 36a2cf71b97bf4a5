/*
 * Runs image transformations. AddImageForProcessing returns a Task for the resulting IImage, and
 * ImageTransformationQueued gives a yes or no for one image Guid and quality.
 */
using WebCapture.Contracts.Events;
using System;
using System.Threading.Tasks;

namespace WebCapture.Contracts.Image
{
    public interface IImageTransformationProcessor
    {
        bool ImageTransformationQueued(Guid imageId, ImageTransmittedQuality imageType);
        Task<IImage> AddImageForProcessing(IImage image, IImageTransformation transformation);
    }
}
