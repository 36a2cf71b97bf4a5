/*
 * Two stream kinds; FileStream is value zero, so it is the default.
 */
namespace Capture.Core.Data.Api.WorkItems
{
    public enum StreamType
    {
        FileStream,
        MemoryStream,
    }
}
