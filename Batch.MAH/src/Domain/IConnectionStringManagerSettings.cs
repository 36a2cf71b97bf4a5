namespace Batch.MAH.Domain
{
    public interface IConnectionStringManagerSettings
    {
    }
}
