using System.IO;
using System.Threading.Tasks;
using DispatchLayer.Contracts.Domain;
using DispatchLayer.Contracts.Services;

namespace DispatchLayer.Services
{
    public class DispatchLayerStreamService : IDispatchLayerStreamService
    {
        public Task<Stream> GetStream(BatchContainer container)
        {
            return Task.FromResult<Stream>(new FileStream(container.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read));
        }
    }
}
