namespace WebCapture.Contracts.Image
{
    public interface IPreviewCache : IImageCache<IImage>
    {
    }
}
