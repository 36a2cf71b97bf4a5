using DispatchLayer.Contracts.Services;

namespace DispatchLayer.Services
{
    public class DispatchLayerAuditService : IDispatchLayerAuditService
    {
    }
}
