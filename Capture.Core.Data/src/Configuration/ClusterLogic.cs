/*
 * Builds a Cluster from one of three sources: the parameterless default, a full connection string,
 * or server, instance, database, port and credential parts combined by
 * Utility.Database.BuildConnection.
 */
using System;
using Capture.Core.Data.Access;
using Capture.Core.Data.Api;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using ApiGenerator.Contracts.Objects;
using EVVIVO.Logging.Multicast.Contracts;
namespace Capture.Core.Data.Configuration
{
    public class ClusterLogic
    {
        public static Cluster Get(string connectionString = null, string database = null, string server = null, string instance = null, string port = null, string userName = null, string password = null, string dbPostPendString = null, bool liveMode = false )
        {
            Cluster cluster = null;
            // The default Cluster is used only when both the connection string and the database
            // are empty. It throws if no CacheDatabases were found, and liveMode is not passed to
            // it.
            if (string.IsNullOrEmpty(connectionString) && string.IsNullOrEmpty(database))
            {
                cluster = new Cluster();
                if (cluster.CacheDatabases == null)
                {
                    throw new Exception("Core database not found.");
                }
            }
            else if (!string.IsNullOrEmpty(connectionString))
            {
                // A connection string takes priority, and the individual parts are then ignored.
                cluster = new Cluster(new CoreDB(connectionString), null, liveMode);
            }
            else
            {
                cluster = new Cluster(new CoreDB(Utility.Database.BuildConnection(server, instance, database, port, userName, password, dbPostPendString, true)), null, liveMode);
            }
            return cluster;
        }
    }
}
