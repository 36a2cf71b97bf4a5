/*
 * Decides whether an image's byte size is strictly below a threshold. It uses a length the image
 * provides itself, otherwise optionally the length of its opened stream, otherwise the given
 * default.
 */
using WebCapture.Contracts.Image;
using System;

namespace WebCapture.Services
{
    public static class ThresholdUtility
    {
        public static bool IsBelowThreshold(IImage image, Int32 threshold, bool useStreamFallback = false, bool defaultResponse = false)
        {
            if(image is IProvideLength)
            {
               return ((IProvideLength) image).GetLength() < threshold;
            }

            if (useStreamFallback)
            {
                using (var stream = image.GetStream())
                {
                    return stream.Length < threshold;
                }
            }

            return defaultResponse;
        }
    }
}
