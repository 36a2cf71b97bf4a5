using System.Threading.Tasks;
using DispatchLayer.Contracts.Domain;

namespace DispatchLayer.Contracts.Services
{
    public interface IDispatchLayerContainerService
    {
        /// <summary>
        /// Packs the batch into its .batch container.
        /// </summary>
        Task<BatchContainer> GetBatchStream(BatchToken batchToken);
    }
}
