using System;
using System.IO;
using Capture.Core.Data.Access;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Microsoft.SqlServer.Dac;
using MySqlConnector;

namespace Capture.Core.Data.Tests
{
    /// <summary>
    /// A core database of its own on the local MariaDB (login capture), made from the shipped package and dropped at the end,
    /// with the cluster that the data layer loads from it.
    /// </summary>
    public class CoreDatabase : IDisposable
    {
        public const string Server = "Server=localhost;Port=3306;User ID=capture;Password=capture";

        public static readonly string Packages = Path.Combine(Path.GetDirectoryName(typeof(CoreDatabase).Assembly.Location), "Database");

        public readonly string Name = "core_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "capture-tests", Guid.NewGuid().ToString("N"));

        public CoreDatabase()
        {
            new DacServices(Server).Deploy(DacPackage.Load(Path.Combine(Packages, "CoreDatabase.dacpac")), Name, false);
            ConnectionString = Server + ";Database=" + Name;
            Directory.CreateDirectory(Folder);
        }

        public string ConnectionString { get; }

        public Cluster NewCluster()
        {
            return new Cluster(new CoreDB(ConnectionString));
        }

        public void Dispose()
        {
            using (var connection = new MySqlConnection(Server))
            {
                connection.Open();
                var names = new MySqlCommand("SELECT SCHEMA_NAME FROM information_schema.SCHEMATA WHERE SCHEMA_NAME LIKE @prefix", connection);
                names.Parameters.AddWithValue("@prefix", Name + "%");
                var databases = new System.Collections.Generic.List<string>();
                using (var reader = names.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        databases.Add(reader.GetString(0));
                    }
                }
                foreach (var database in databases)
                {
                    new MySqlCommand("DROP DATABASE `" + database + "`", connection).ExecuteNonQuery();
                }
            }
            Directory.Delete(Folder, true);
        }
    }
}
