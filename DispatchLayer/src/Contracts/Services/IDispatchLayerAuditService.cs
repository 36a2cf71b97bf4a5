namespace DispatchLayer.Contracts.Services
{
    public interface IDispatchLayerAuditService
    {
    }
}
