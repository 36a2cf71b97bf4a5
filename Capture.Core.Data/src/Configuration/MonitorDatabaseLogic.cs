/*
 * Static operations for the monitoring databases tied to a cluster, exposed through GenerateApi as
 * PowerShell and HTTP REST commands. Every method takes the cluster injected from the session and
 * returns an ApiReturn, so checks and exceptions become errors on that object and are not thrown.
 * Add, Set and Remove change the core database record and the cluster's in-memory MonitorDatabases
 * list. New and Update deploy the dacpac schema to a SQL Server database through DacServices and
 * return a descriptive object. Get only filters the cluster list. Passwords are run through
 * Encryptor.EncryptKey before they are stored on a MonitorDatabase, but deployment connections use
 * the password exactly as given.
 */
namespace Capture.Core.Data.Configuration
{
    using ApiGenerator.Contracts.GenerationAttributes;
    using ApiGenerator.Contracts.GenerationAttributes.Class;
    using ApiGenerator.Contracts.GenerationAttributes.Method;
    using ApiGenerator.Contracts.GenerationAttributes.Parameter;
    using ApiGenerator.Contracts.Objects;
    using System;
    using System.Linq;
    using Capture.Core.Data.Contracts.Configuration;
    using AlvaDor.Encryption;
    using System.Collections.Generic;
    using Microsoft.SqlServer.Dac;
    using Capture.Core.Utility;
    using Capture.Core.Data.Api.Configuration;
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.HttpRest)]
    public class MonitorDatabaseLogic
    {
        // The package that the build lays in Database beside this assembly.
        private static readonly string DefaultMonitorDacPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(MonitorDatabaseLogic).Assembly.Location), "Database", "MonitoringDatabase.dacpac");

        #region Add
        [ApiMethod(Verb = "Add", Noun = "MonitorDatabase")]
        public static ApiReturn<Api.Configuration.MonitorDatabase> Add(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline]ApiParameter<Api.Configuration.MonitorDatabase> monitorDatabase,
            ApiParameter<string> database,
            ApiParameter<string> server,
            ApiParameter<string> instance,
            ApiParameter<string> port,
            ApiParameter<string> userName,
            ApiParameter<string> password,
            ApiParameter<string> postPendString)
        {
            var apiReturn = new ApiReturn<Api.Configuration.MonitorDatabase>();
            try
            {
                var clusterPtr = cluster.GetValue();
                var monitorDatabasePtr = monitorDatabase.GetValue();
                var dbPtr = database.GetValue();
                var serverPtr = server.GetValue();
                var instancePtr = instance.GetValue();
                var portPtr = port.GetValue();
                var userNamePtr = userName.GetValue();
                var passwordPtr = password.GetValue();
                // The post-pend string defaults to an empty string, not null, so the constructor
                // below always receives a string; the other parameters can still be null.
                var postPendStringPtr = postPendString.GetValue("");
                if (clusterPtr == null) apiReturn.AddError(new ArgumentNullException("cluster"));

                //short circut return
                if (apiReturn.HasErrors()) return apiReturn;

                // A piped MonitorDatabase object takes precedence, and then all of the
                // single-value parameters are ignored. That branch casts to the concrete Cluster
                // type; any other ICluster implementation throws InvalidCastException, which is
                // caught below. A blank password is stored as given, and any other password is
                // encrypted.
                var newMonitorDatabase = monitorDatabasePtr != null
                        ? new MonitorDatabase((Cluster)clusterPtr, monitorDatabasePtr)
                        : new MonitorDatabase(clusterPtr.CoreDB, dbPtr, serverPtr, instancePtr,
                            portPtr, userNamePtr,
                          string.IsNullOrWhiteSpace(passwordPtr) ? passwordPtr : Encryptor.EncryptKey(passwordPtr), postPendStringPtr);
                // The record is written to the database before it is added to the cluster list, so
                // a failed insert throws before the list changes.
                newMonitorDatabase.AddToDB();
                clusterPtr.MonitorDatabases.Add(newMonitorDatabase);
                apiReturn.Payload = newMonitorDatabase;
            }
            catch (Exception e)
            {
                apiReturn.AddError(e);
            }

            return apiReturn;
        }
        #endregion Add

        #region New
        /// <summary>
        /// Creates or upgrades the monitoring database schema on a server. It takes either a full
        /// connection string (ConnectionString set) or separate parts (AtomicValues set), and
        /// dacPath can be used with either.
        /// </summary>
        [ApiMethod(Verb = "New",
            Noun = "MonitorDatabase")]
        public static ApiReturn<Api.Configuration.MonitorDatabase> New(
            [SessionInject] ApiParameter<ICluster> cluster,
            [ParamSet("ConnectionString")]
            [Pipeline]ApiParameter<string> connectionString,
            [ParamSet("AtomicValues")]
            ApiParameter<string> database,
            [ParamSet("AtomicValues")]
            ApiParameter<string> server,
            [ParamSet("AtomicValues")]
            ApiParameter<string> instance,
            [ParamSet("AtomicValues")]
            ApiParameter<string> port,
            [ParamSet("AtomicValues")]
            ApiParameter<string> username,
            [ParamSet("AtomicValues")]
            ApiParameter<string> password,
            ApiParameter<string> dacPath,
            [ParamSet("AtomicValues")]
            ApiParameter<string> postPendString)
        {
            var apiReturn = new ApiReturn<Api.Configuration.MonitorDatabase>();

            try
            {
                var clusterPtr = cluster.GetValue();
                var connectionStringPtr = connectionString.GetValue();
                var dbPtr = database.GetValue();
                var serverPtr = server.GetValue();
                var instancePtr = instance.GetValue();
                var portPtr = port.GetValue();
                var uNamePtr = username.GetValue();
                var uPasswordPtr = password.GetValue();
                var postPendStringPtr = postPendString.GetValue("");
                var dacPathPtr = dacPath.GetValue();

                if (clusterPtr == null) apiReturn.AddError(new ArgumentNullException("cluster"));

                //short circut return
                if (apiReturn.HasErrors()) return apiReturn;

                // A blank dacPath falls back to the packaged default. The using block disposes the
                // loaded package once deployment finishes or fails.
                using (var dac = DacPackage.Load(!string.IsNullOrWhiteSpace(dacPathPtr) ? dacPathPtr : DefaultMonitorDacPath))
                {
                    if (string.IsNullOrWhiteSpace(connectionStringPtr))
                    {
                        // In the AtomicValues set the connection string is built from the parts,
                        // with the password in plain form.
                        connectionStringPtr = Database.BuildConnection(serverPtr, instancePtr, dbPtr, portPtr, uNamePtr,
                          uPasswordPtr, postPendStringPtr);
                    }
                    else
                    {
                        // When a connection string is given, its parsed parts replace the
                        // single-value parameters, so the returned object describes the database
                        // that was actually deployed.
                        var connectionProperties = Database.ParseConnectionStringProperties(connectionStringPtr);
                        dbPtr = connectionProperties.Database;
                        serverPtr = connectionProperties.Server;
                        instancePtr = connectionProperties.Instance;
                        portPtr = connectionProperties.Port;
                        uNamePtr = connectionProperties.UserName;
                        uPasswordPtr = connectionProperties.Password;
                        postPendStringPtr = connectionProperties.PostPendString;
                    }

                    var ds = new DacServices(connectionStringPtr);
                    // The third argument lets DacServices upgrade a database that already exists
                    // instead of failing. The target name comes from the database parameter or
                    // from the parsed connection string.
                    ds.Deploy(dac, dbPtr, true);
                }

                // New itself calls neither AddToDB nor MonitorDatabases.Add. Passing this payload
                // to Add's piped monitorDatabase parameter is the shown way to record it.
                apiReturn.Payload = new MonitorDatabase(clusterPtr.CoreDB, dbPtr, serverPtr, instancePtr,
                   portPtr, uNamePtr,
                 string.IsNullOrWhiteSpace(uPasswordPtr) ? uPasswordPtr : Encryptor.EncryptKey(uPasswordPtr), postPendStringPtr);

            }
            catch (Exception e)
            {
                apiReturn.AddError(e);
            }

            return apiReturn;
        }

        #endregion New

        #region Update
        /// <summary>
        /// Update the monitoring databse to the latest version, and note it in the core db
        /// </summary>
        [ApiMethod(Verb = "Update", Noun = "MonitorDatabase")]
        public static ApiReturn<Api.Configuration.MonitorDatabase> Update(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<string> database,
            ApiParameter<string> server,
            ApiParameter<string> instance,
            ApiParameter<string> port,
            ApiParameter<string> username,
            ApiParameter<string> password,
            ApiParameter<string> dacPath,
            ApiParameter<string> postPendString
            )
        {
            // Unlike New, Update has no connection-string parameter set, so the connection is
            // always built from the single values below.
            var apiReturn = new ApiReturn<Api.Configuration.MonitorDatabase>();

            try
            {
                var clusterPtr = cluster.GetValue();
                var dbPtr = database.GetValue();
                var serverPtr = server.GetValue();
                var instancePtr = instance.GetValue();
                var portPtr = port.GetValue();
                var uNamePtr = username.GetValue();
                var uPasswordPtr = password.GetValue();
                var postPendStringPtr = postPendString.GetValue("");
                var dacPathPtr = dacPath.GetValue();

                if (clusterPtr == null) apiReturn.AddError(new ArgumentNullException("cluster"));

                //short circut return
                if (apiReturn.HasErrors()) return apiReturn;

                using (var dac = DacPackage.Load(!string.IsNullOrWhiteSpace(dacPathPtr) ? dacPathPtr : DefaultMonitorDacPath))
                {
                    var ds = new DacServices(Database.BuildConnection(serverPtr, instancePtr, dbPtr, portPtr, uNamePtr,
                        uPasswordPtr, postPendStringPtr));
                    // Deploys with upgrading allowed, the same call New makes, so the schema is
                    // brought to the package's version.
                    ds.Deploy(dac, dbPtr, true);
                }

                // The payload is built as in New and is not written to the core database here.
                apiReturn.Payload = new MonitorDatabase(clusterPtr.CoreDB, dbPtr, serverPtr, instancePtr,
                    portPtr, uNamePtr,
                  string.IsNullOrWhiteSpace(uPasswordPtr) ? uPasswordPtr : Encryptor.EncryptKey(uPasswordPtr), postPendStringPtr);

            }
            catch (Exception e)
            {
                apiReturn.AddError(e);
            }

            return apiReturn;
        }
        #endregion Update

        #region Get
        [ApiMethod(Verb = "Get", Noun = "MonitorDatabase")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.Configuration.MonitorDatabase[]> Get(
            [SessionInject] ApiParameter<ICluster> cluster,
            ApiParameter<string> database,
            ApiParameter<string> server,
            ApiParameter<string> instance,
            ApiParameter<int?> id
            )
        {
            var apiReturn = new ApiReturn<Api.Configuration.MonitorDatabase[]>();
            try
            {
                var clusterPtr = cluster.GetValue();
                // Blank text filters and an id of 0 are the defaults, and each of them disables
                // its own test in the Where clause below.
                var databasePtr = database.GetValue("");
                var serverPtr = server.GetValue("");
                var instancePtr = instance.GetValue("");
                var idPtr = id.GetValue(0);

                if (clusterPtr == null) apiReturn.AddError(new ArgumentNullException("cluster"));
                // A cluster with a blank connection string is also reported as an error.
                if (string.IsNullOrWhiteSpace(clusterPtr.ConnectionString)) apiReturn.AddError(new ArgumentException("The connection string is not valid or you did not provide a valid cluster."));

                //Short circut return
                if (apiReturn.HasErrors()) return apiReturn;

                var monitorDbs = new List<Api.Configuration.MonitorDatabase>();

                // Each criterion matches everything when it is empty; otherwise it compares with
                // == (case-sensitive, ordinal). The id test is bypassed when idPtr.IntNullZero()
                // is true. For example, server SQL01 with everything else left empty returns every
                // monitor database on SQL01. The matches are cast to MonitorDatabase.
                foreach (MonitorDatabase monDb in clusterPtr.MonitorDatabases
                    .Where(md => (idPtr.IntNullZero() || md.ID == idPtr.Value)
                        && (String.IsNullOrEmpty(databasePtr) || md.Name == databasePtr)
                        && (String.IsNullOrEmpty(serverPtr) || md.Server == serverPtr)
                        && (String.IsNullOrEmpty(instancePtr) || md.Instance == instancePtr)
                        )
                        .Cast<MonitorDatabase>())
                {
                    monitorDbs.Add(monDb);
                }

                // No match gives an empty array, not an error.
                apiReturn.Payload = monitorDbs.ToArray();
            }
            catch (Exception e)
            {
                apiReturn.AddError(e);
            }

            return apiReturn;
        }
        #endregion Get

        #region Set
        /// <summary>
        /// Set a monitorDB - you either pass it in, or identify it via the id
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "MonitorDatabase")]
        public static ApiReturn<Api.Configuration.MonitorDatabase> Set(
            [SessionInject]ApiParameter<ICluster> cluster,
            [Pipeline]
            [ParamSet("ByObject")]ApiParameter<Api.Configuration.MonitorDatabase> monitorDatabase = null,
            [ParamSet("ById")]ApiParameter<int?> monitorDatabaseId = null,
            ApiParameter<bool?> active = null,
            ApiParameter<string> database = null,
            ApiParameter<string> server = null,
            ApiParameter<string> instance = null,
            ApiParameter<string> port = null,
            ApiParameter<string> username = null,
            ApiParameter<string> password = null,
            ApiParameter<string> postPendString = null
            )
        {
            var apiReturn = new ApiReturn<Api.Configuration.MonitorDatabase>();
            try
            {
                var clusterPtr = cluster.GetValue();
                var monitorDatabasePtr = monitorDatabase.GetValue();
                var monitorDatabaseIdPtr = monitorDatabaseId.GetValue();
                var activePtr = active.GetValue();
                var dbPtr = database.GetValue();
                var serverPtr = server.GetValue();
                var instancePtr = instance.GetValue();
                var portPtr = port.GetValue();
                var uNamePtr = username.GetValue();
                var uPasswordPtr = password.GetValue();
                var postPendStringPtr = postPendString.GetValue();

                if (clusterPtr == null) apiReturn.AddError(new ArgumentNullException("cluster"));
                // When neither the object nor an id is given, one error is added for each
                // parameter, naming both ways to identify the target.
                if (monitorDatabasePtr == null && !monitorDatabaseIdPtr.HasValue) { apiReturn.AddError(new ArgumentNullException("monitorDatabase")); apiReturn.AddError(new ArgumentNullException("monitorDatabaseId")); }

                //Short circut return
                if (apiReturn.HasErrors()) return apiReturn;

                // The piped object's Id wins over the monitorDatabaseId parameter when both are
                // given.
                monitorDatabaseIdPtr = monitorDatabasePtr != null ?
                    monitorDatabasePtr.Id : monitorDatabaseIdPtr;

                // SingleOrDefault throws InvalidOperationException when more than one entry has
                // the id; that exception is caught and returned as an error.
                var targetMonitorDb = clusterPtr.MonitorDatabases
                    .SingleOrDefault(md => md.ID == monitorDatabaseIdPtr)
                    as MonitorDatabase;

                //for replacement
                if (monitorDatabasePtr == null)
                    monitorDatabasePtr = targetMonitorDb;

                // Each value comes from monitorDatabasePtr passed through SetHelper together with
                // the matching parameter. In the ById set monitorDatabasePtr is the stored entry
                // itself, so the starting values are the stored ones.
                targetMonitorDb.SetProperty("Active", monitorDatabasePtr.Active.SetHelper(activePtr));
                targetMonitorDb.SetProperty("Name", monitorDatabasePtr.Name.SetHelper(dbPtr));
                targetMonitorDb.SetProperty("Server", monitorDatabasePtr.Server.SetHelper(serverPtr));
                targetMonitorDb.SetProperty("Instance", monitorDatabasePtr.Instance.SetHelper(instancePtr));
                targetMonitorDb.SetProperty("Port", monitorDatabasePtr.Port.SetHelper(portPtr));
                targetMonitorDb.SetProperty("UserName", monitorDatabasePtr.UserName.SetHelper(uNamePtr));
                // As in Add, a blank password passes through as it is, and any other password is
                // encrypted before it reaches SetHelper.
                targetMonitorDb.SetProperty("Password", monitorDatabasePtr.Password.SetHelper(
                    string.IsNullOrWhiteSpace(uPasswordPtr) ? uPasswordPtr : Encryptor.EncryptKey(uPasswordPtr))
                    );
                targetMonitorDb.SetProperty("DbPostPend", monitorDatabasePtr.PostPendString.SetHelper(postPendStringPtr));

                // All properties are set first and then written in one update call, so a failure
                // before this line leaves the database record unchanged.
                targetMonitorDb.UpdateInDB();

                if (monitorDatabasePtr != null)
                {
                    // Replace receives the updated target together with the caller's object, which
                    // in the ByObject set is the object that was piped in.
                    Api.Configuration.MonitorDatabase.Replace(targetMonitorDb, monitorDatabasePtr);
                }

                // The payload is the stored entry after the update, not the object the caller
                // passed.
                apiReturn.Payload = targetMonitorDb;
            }
            catch (Exception e)
            {
                apiReturn.AddError(e);
            }

            return apiReturn;
        }
        #endregion Set

        #region Remove
        [ApiMethod(Verb = "Remove", Noun = "MonitorDatabase")]
        public static ApiReturn<Api.Configuration.MonitorDatabase> Remove(
            [SessionInject]ApiParameter<ICluster> cluster,
            [ParamSet("ByObject")]ApiParameter<Api.Configuration.MonitorDatabase> monitorDatabase = null,
            [ParamSet("ById")]ApiParameter<int?> monitorDatabaseId = null
            )
        {
            var apiReturn = new ApiReturn<Api.Configuration.MonitorDatabase>();
            try
            {
                var clusterPtr = cluster.GetValue();
                var monitorDatabasePtr = monitorDatabase.GetValue();
                var monitorDatabaseIdPtr = monitorDatabaseId.GetValue();

                if (clusterPtr == null) apiReturn.AddError(new ArgumentNullException("cluster"));
                if (monitorDatabasePtr == null && !monitorDatabaseIdPtr.HasValue) { apiReturn.AddError(new ArgumentNullException("monitorDatabase")); apiReturn.AddError(new ArgumentNullException("monitorDatabaseId")); }

                //Short circut return
                if (apiReturn.HasErrors()) return apiReturn;

                // The target is identified the same way as in Set: the piped object's Id takes
                // priority over the id parameter.
                monitorDatabaseIdPtr = monitorDatabasePtr != null ?
                    monitorDatabasePtr.Id : monitorDatabaseIdPtr;

                var targetMonitorDb = clusterPtr.MonitorDatabases
                    .SingleOrDefault(md => md.ID == monitorDatabaseIdPtr)
                    as MonitorDatabase;

                if (monitorDatabasePtr == null)
                    monitorDatabasePtr = targetMonitorDb;

                // The record is deleted from the database first and only then dropped from the
                // cluster list, so a failed delete throws before the list changes.
                targetMonitorDb.RemoveFromDB();
                clusterPtr.MonitorDatabases.Remove(targetMonitorDb);

                // Returns the removed entry so the caller still has its last values.
                apiReturn.Payload = targetMonitorDb;
            }
            catch (Exception e)
            {
                apiReturn.AddError(e);
            }

            return apiReturn;
        }
        #endregion Remove
    }
}
