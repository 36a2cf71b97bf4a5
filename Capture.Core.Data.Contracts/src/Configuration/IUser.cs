/*
 * Holds a user's int ID and name; not a management object.
 */
namespace Capture.Core.Data.Contracts.Configuration
{
    public interface IUser
    {
        int ID { get; set; }
        string Name { get; set; }
    }
}
