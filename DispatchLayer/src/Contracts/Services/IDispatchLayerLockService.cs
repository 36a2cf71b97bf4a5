using System;
using System.Threading.Tasks;
using DispatchLayer.Contracts.Domain;

namespace DispatchLayer.Contracts.Services
{
    public interface IDispatchLayerLockService
    {
        /// <summary>
        /// Opens a new, empty batch in the cache and returns the token that the other services take.
        /// </summary>
        Task<BatchToken> CreateBatch(Guid batchId, string batchName);
    }
}
