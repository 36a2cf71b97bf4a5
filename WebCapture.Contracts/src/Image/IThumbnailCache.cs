namespace WebCapture.Contracts.Image
{
    public interface IThumbnailCache : IImageCache<IImage>
    {
    }
}
