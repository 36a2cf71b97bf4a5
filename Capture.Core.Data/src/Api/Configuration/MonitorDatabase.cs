/*
 * Holds a monitor database's connection settings. It is built from an IMonitorDatabase, refreshed
 * in place by Replace, or produced from the configuration record by an implicit conversion that
 * goes through the interface constructor. ID and DbPostPend on the source land in Id and
 * PostPendString.
 */
using System;
using Capture.Core.Data.Contracts.Configuration;
using MonitorDatabaseDto = Capture.Core.Data.Configuration.MonitorDatabase;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class MonitorDatabase
    {
        public string Server { get; set; }
        public string Instance { get; set; }
        public string Port { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Active { get; set; }
        public int Id { get; set; }
        public string PostPendString { get; set; }


        public MonitorDatabase() { }
        /// <summary>
        /// Copies the nine settings one to one; a null source throws NullReferenceException.
        /// </summary>
        internal MonitorDatabase(IMonitorDatabase monitorDatabase)
        {
            Server = monitorDatabase.Server;
            Instance = monitorDatabase.Instance;
            Port = monitorDatabase.Port;
            Name = monitorDatabase.Name;
            UserName = monitorDatabase.UserName;
            Password = monitorDatabase.Password;
            Active = monitorDatabase.Active;
            Id = monitorDatabase.ID;
            PostPendString = monitorDatabase.DbPostPend;

        }

        /// <summary>
        /// Overwrites oldDatabase in place, so any code holding that reference sees the new
        /// connection settings without fetching again.
        /// </summary>
        internal static void Replace(IMonitorDatabase monitorDatabase, MonitorDatabase oldDatabase)
        {

            oldDatabase.Server = monitorDatabase.Server;
            oldDatabase.Instance = monitorDatabase.Instance;
            oldDatabase.Port = monitorDatabase.Port;
            oldDatabase.Name = monitorDatabase.Name;
            oldDatabase.UserName = monitorDatabase.UserName;
            oldDatabase.Password = monitorDatabase.Password;
            oldDatabase.Active = monitorDatabase.Active;
            oldDatabase.Id = monitorDatabase.ID;
            oldDatabase.PostPendString = monitorDatabase.DbPostPend;
        }

        /// <summary>
        /// The configuration record must be usable as IMonitorDatabase, because this calls the
        /// interface constructor.
        /// </summary>
        public static implicit operator MonitorDatabase(MonitorDatabaseDto monitorDatabase)
        {
            return new MonitorDatabase(monitorDatabase);
        }


    }
}
