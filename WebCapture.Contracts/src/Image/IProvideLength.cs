/*
 * Reports a length as a long.
 */
namespace WebCapture.Contracts.Image
{
    public interface IProvideLength
    {
        long GetLength();
    }
}
