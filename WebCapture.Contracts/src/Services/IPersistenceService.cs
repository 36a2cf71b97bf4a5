/*
 * Returns the name of a connection string.
 */
namespace WebCapture.Contracts.Services
{
    public interface IPersistenceService
    {
        string GetConnectionStringName();
    }
}
