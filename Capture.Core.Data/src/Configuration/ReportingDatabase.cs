/*
 * Holds the connection settings of a reporting database as a managed object that can be serialized
 * as a data contract, and turns them into a connection string. The constructors fill the settings
 * either from an API object or from separate strings. Three of them also set ManagementDb, from a
 * cluster or from the core database's connection string. BuildConnectionString hands the stored
 * values to Database.BuildConnection.
 */
using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Data.Access;
using Capture.Core.Utility;

namespace Capture.Core.Data.Configuration
{
	/// <summary>
	/// KnownType lets MonitorDatabase instances be serialized where a ReportingDatabase is
	/// declared, and IsReference keeps one shared instance as a single object through
	/// serialization.
	/// </summary>
	[ManagementClass("ReportingDatabases", true)]
	[DataContract(IsReference = true)]
	[KnownType(typeof(MonitorDatabase))]
	public class ReportingDatabase : ManagementObject<Int32>, IReportingDatabase
	{
		[ManagementProperty]
		[DataMember]
		public String Server { get; set; }
		[ManagementProperty]
		[DataMember]
		public String Instance { get; set; }
		[ManagementProperty]
		[DataMember]
		public String Port { get; set; }
		[ManagementProperty]
		[DataMember]
		public String Name { get; set; }
		[ManagementProperty]
		[DataMember]
		public String UserName { get; set; }
		[ManagementProperty]
		[DataMember]
		public String Password { get; set; }
		[ManagementProperty]
		[DataMember]
		public String DbPostPend { get; set; }
		
		/// <summary>
		/// Leaves ManagementDb and every setting unset.
		/// </summary>
		private ReportingDatabase()
			: base() {}

		/// <summary>
		/// Copies the API values exactly as given, without the space trimming the string
		/// constructors apply. ID comes from Id and DbPostPend from PostPendString.
		/// </summary>
		public ReportingDatabase(ICluster cluster, Api.Configuration.ReportingDatabase reportingDatabaseApi)
		{
			this.ManagementDb = new Capture.Core.Data.Access.ManagementDB(cluster);

			Server = reportingDatabaseApi.Server;
			Instance = reportingDatabaseApi.Instance;
			Port = reportingDatabaseApi.Port;
			Name = reportingDatabaseApi.Name;
			UserName = reportingDatabaseApi.UserName;
			Password = reportingDatabaseApi.Password;
			this.ID = reportingDatabaseApi.Id;
			DbPostPend = reportingDatabaseApi.PostPendString;
		}

		/// <summary>
		/// Only spaces are trimmed, and only from non-empty optional values; a null or empty value
		/// leaves its property null. For example, a port of " 1433 " is stored as "1433". Server
		/// and Name are stored untrimmed, and the Int16 id widens into the Int32 key.
		/// </summary>
		public ReportingDatabase(ICoreDB coreDb, Int16 id, string name, string server, string instance, string port, string userName, string password, string dbPostPend)
		{
			this.ManagementDb = new Capture.Core.Data.Access.ManagementDB(coreDb.ConnectionString);
			this.ID = id;
			this.Server = server;
			if (!String.IsNullOrEmpty(instance))
			{
				this.Instance = instance.Trim(' ');
			}
			if (!String.IsNullOrEmpty(port))
			{
				this.Port = port.Trim(' ');
			}
			this.Name = name;
			if (!String.IsNullOrEmpty(userName))
			{
				this.UserName = userName.Trim(' ');
			}
			if (!String.IsNullOrEmpty(password))
			{
				this.Password = password.Trim(' ');
			}
			if (!String.IsNullOrEmpty(dbPostPend))
			{
				this.DbPostPend = dbPostPend.Trim(' ');
			}
		}

		/// <summary>
		/// Same as the constructor above, except ID is left at its default.
		/// </summary>
		public ReportingDatabase(ICoreDB coreDb, string name, string server, string instance, string port, string userName, string password, string dbPostPend)
		{
			this.ManagementDb = new Capture.Core.Data.Access.ManagementDB(coreDb.ConnectionString);
			this.Server = server;
			if (!String.IsNullOrEmpty(instance))
			{
				this.Instance = instance.Trim(' ');
			}
			if (!String.IsNullOrEmpty(port))
			{
				this.Port = port.Trim(' ');
			}
			this.Name = name;
			if (!String.IsNullOrEmpty(userName))
			{
				this.UserName = userName.Trim(' ');
			}
			if (!String.IsNullOrEmpty(password))
			{
				this.Password = password.Trim(' ');
			}
			if (!String.IsNullOrEmpty(dbPostPend))
			{
				this.DbPostPend = dbPostPend.Trim(' ');
			}
		}

		/// <summary>
		/// Sets no ManagementDb; only the settings are filled.
		/// </summary>
		public ReportingDatabase(string name, string server, string instance, string port, string userName, string password,
			string dbPostPend)
		{
			this.Server = server;
			if (!String.IsNullOrEmpty(instance))
			{
				this.Instance = instance.Trim(' ');
			}
			if (!String.IsNullOrEmpty(port))
			{
				this.Port = port.Trim(' ');
			}
			this.Name = name;
			if (!String.IsNullOrEmpty(userName))
			{
				this.UserName = userName.Trim(' ');
			}
			if (!String.IsNullOrEmpty(password))
			{
				this.Password = password.Trim(' ');
			}
			if (!String.IsNullOrEmpty(dbPostPend))
			{
				this.DbPostPend = dbPostPend.Trim(' ');
			}
		}

		/// <summary>
		/// Properties left null by skipped empty inputs reach BuildConnection as null.
		/// </summary>
		public string BuildConnectionString()
		{
			return Database.BuildConnection(this.Server, this.Instance, this.Name, this.Port, this.UserName, this.Password, this.DbPostPend, true);
		}
	}
}
