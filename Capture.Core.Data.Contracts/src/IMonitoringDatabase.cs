/*
 * Holds the server, instance, port, database name and credentials for a monitoring database, all
 * as strings.
 */
namespace Capture.Core.Data.Contracts
{
	public interface IMonitoringDatabase
	{
        string Server { get; set; }
        string Instance { get; set; }
        string Port { get; set; }
		string Name { get; set; }
		string UserName { get; set; }
		string Password { get; set; }
	}
}
