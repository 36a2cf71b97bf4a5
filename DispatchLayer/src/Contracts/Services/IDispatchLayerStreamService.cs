using System.IO;
using System.Threading.Tasks;
using DispatchLayer.Contracts.Domain;

namespace DispatchLayer.Contracts.Services
{
    public interface IDispatchLayerStreamService
    {
        /// <summary>
        /// Opens the container for reading; the caller disposes the stream.
        /// </summary>
        Task<Stream> GetStream(BatchContainer container);
    }
}
