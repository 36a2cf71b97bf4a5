namespace DispatchLayer.Contracts
{
    public interface IDispatchLayerEventRouter
    {
    }
}
