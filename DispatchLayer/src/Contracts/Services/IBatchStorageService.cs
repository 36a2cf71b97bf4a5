namespace DispatchLayer.Contracts.Services
{
    public interface IBatchStorageService
    {
    }
}
