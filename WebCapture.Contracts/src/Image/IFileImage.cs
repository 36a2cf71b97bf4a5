/*
 * IImage that is backed by a file at FilePath.
 */
namespace WebCapture.Contracts.Image
{
    public interface IFileImage : IImage
    {
        string FilePath { get; }
    }
}
