namespace WebCapture.Contracts.Image
{
    public interface IImageStore : IImageCache<IFileImage>
    {
    }
}
