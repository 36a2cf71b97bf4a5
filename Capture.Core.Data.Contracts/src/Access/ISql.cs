/*
 * Declares the connection handling shared by database contracts: a connection string, connecting
 * through a cache database configuration, and executor factories.
 */
using Capture.Core.Data.Contracts.Configuration;


namespace Capture.Core.Data.Contracts.Access
{
	public interface ISql
	{
	    string ConnectionString { get; set; }
        void Connect(ICacheDatabase cacheDatabase);
	    IExecutor GetExecutor();
	    IExecutor GetExecutor(string command);
	}
}
