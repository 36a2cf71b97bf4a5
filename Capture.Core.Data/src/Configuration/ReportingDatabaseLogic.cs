/*
 * Exposes reporting-database management as generated PowerShell and .NET API methods that work on
 * a cluster injected from the session. Add and Remove register or unregister a database both in
 * the management store and in the cluster's in-memory ReportingDatabases list. Set edits an
 * existing entry and writes it back. New and Update deploy a DAC package (the bundled one unless a
 * path is given) to a target server and return a domain object that is not registered. Get only
 * filters the cluster's list in memory. Passwords given as parameters are encrypted before they
 * reach a domain object, while connection strings are built from the plain value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Utility;
using Microsoft.SqlServer.Dac;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.Objects;
using AlvaDor.Encryption;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// All members are static and the class holds no mutable state; each call reads and changes
    /// only the cluster it is given.
    /// </summary>
    [GenerateApi(ApiTarget.Pwsh, ApiTarget.DotNetAssembly)]
    public class ReportingDatabaseLogic
    {
        // The package that the build lays in Database beside this assembly.
        private static readonly string DefaultReportingDacPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ReportingDatabaseLogic).Assembly.Location), "Database", "ReportingDatabase.dacpac");

        /// <summary>
        /// Registers a reporting database without deploying any schema. A piped object that carries
        /// a Name takes priority, and the separate parameters are then ignored entirely, including
        /// the password, which stays as the piped object already holds it.
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "ReportingDatabase")]
        public static ApiReturn<Api.Configuration.ReportingDatabase> Add(
            [SessionInject] ApiParameter<ICluster> cluster, 
            [Pipeline] ApiParameter<Api.Configuration.ReportingDatabase> reportingDatabase = null,
            ApiParameter<string> database = null, 
            ApiParameter<string> server = null,
            ApiParameter<string> instance = null,
            ApiParameter<string> port = null,
            ApiParameter<string> userName = null, 
            ApiParameter<string> password = null, 
            ApiParameter<string> postPendString = null)
        {
            var apiReturn = new ApiReturn<Api.Configuration.ReportingDatabase>();

            // Only the atomic path below reads this value, so a missing post-pend parameter is
            // replaced before that path uses it.
            if (postPendString == null)
            {
                postPendString = String.Empty;
            }

            // A piped object without a Name falls through to the atomic path. For example, a piped
            // object with only Server set is ignored, and the entry is built from the separate
            // parameters.
            if (reportingDatabase != null && reportingDatabase.Payload != null && reportingDatabase.Payload.Name != null)
            {
                var reportingDatabasePtr = new ReportingDatabase(cluster.Payload, reportingDatabase.Payload);
                
                // The wrapped object is given a management-database handle built from the
                // cluster's core connection string before AddToDB runs on it.
                reportingDatabasePtr.ManagementDb = new Access.ManagementDB(cluster.Payload.CoreDB.ConnectionString);

                // The store is written first, so if AddToDB throws, the cluster's list below is
                // left unchanged.
                reportingDatabasePtr.AddToDB();

                cluster.Payload.ReportingDatabases.Add(reportingDatabasePtr);
                apiReturn.Payload = reportingDatabasePtr;

                return apiReturn;
            }
            var passwordPtr = GenerateApiHelper.GetApiParameterValue(password);
            // A blank password (null, empty or whitespace) is passed through unencrypted. Any
            // other value is encrypted here, so the domain object does not receive the plain text.
            var rdb = new ReportingDatabase(cluster.Payload.CoreDB, GenerateApiHelper.GetApiParameterValue(database), GenerateApiHelper.GetApiParameterValue(server),
                GenerateApiHelper.GetApiParameterValue(instance), GenerateApiHelper.GetApiParameterValue(port), GenerateApiHelper.GetApiParameterValue(userName),
                !String.IsNullOrWhiteSpace(passwordPtr)
                ? Encryptor.EncryptKey(passwordPtr)
                : passwordPtr, GenerateApiHelper.GetApiParameterValue(postPendString));

            // As in the pipeline path, the store write comes before the in-memory list is changed.
            rdb.AddToDB();

            cluster.Payload.ReportingDatabases.Add(rdb);
            apiReturn.Payload = rdb;

            return apiReturn;
        }

        /// <summary>
        /// Deploys the reporting schema to a target server and returns a domain object describing
        /// it. It does not call AddToDB or add the object to the cluster's list; Add does that. The
        /// target comes either from one full connection string or from separate server, instance,
        /// database, port, credential and post-pend values.
        /// </summary>
        [ApiMethod(Verb = "New", Noun = "ReportingDatabase")]
        public static ApiReturn<Api.Configuration.ReportingDatabase> New(
            [SessionInject] ApiParameter<ICluster> cluster, 
            [ParamSet("ConnectionString")]
            ApiParameter<string> connectionString = null, 
            [ParamSet("AtomicValues")] 
            ApiParameter<string> database = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> server = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> instance = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> port = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> userName = null, 
            [ParamSet("AtomicValues")] 
            ApiParameter<string> password = null, 
            ApiParameter<string> dacPath = null, 
            [ParamSet("AtomicValues")] 
            ApiParameter<string> postPendString = null)
        {

            var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster);
            var connectionStringPtr = GenerateApiHelper.GetApiParameterValue(connectionString);
            var databasePtr = GenerateApiHelper.GetApiParameterValue(database);
            var serverPtr = GenerateApiHelper.GetApiParameterValue(server);
            var instancePtr = GenerateApiHelper.GetApiParameterValue(instance);
            var portPtr = GenerateApiHelper.GetApiParameterValue(port);
            var userNamePtr = GenerateApiHelper.GetApiParameterValue(userName);
            var passwordPtr = GenerateApiHelper.GetApiParameterValue(password);
            var dacPathPtr = GenerateApiHelper.GetApiParameterValue(dacPath);
            var postPendStringPtr = GenerateApiHelper.GetApiParameterValue(postPendString);

            var apiReturn = new ApiReturn<Api.Configuration.ReportingDatabase>();
            ReportingDatabase reportingDatabase = null;

            // A blank path falls back to the package shipped in the Database folder beside this
            // assembly.
            if (String.IsNullOrWhiteSpace(dacPathPtr))
            {
                dacPathPtr = DefaultReportingDacPath;
            }

            // The package is loaded before any connection is made, so a bad path fails before the
            // server is contacted.
            var dac = DacPackage.Load(dacPathPtr);

            if (String.IsNullOrWhiteSpace(connectionStringPtr))
            {
                connectionStringPtr = Capture.Core.Utility.Database.BuildConnection(serverPtr, instancePtr, databasePtr, portPtr, userNamePtr,
                    passwordPtr, postPendStringPtr, false);
            }
            else
            {

                // When a connection string is given, its parsed parts overwrite the atomic
                // variables, because the domain object built after deployment uses them and not
                // the string. For example, a string naming database Reports on server SQL01 yields
                // databasePtr Reports and serverPtr SQL01.
                var sqlConnectionProperties = Database.ParseConnectionStringProperties(connectionStringPtr);
                databasePtr = sqlConnectionProperties.Database;
                serverPtr = sqlConnectionProperties.Server;
                instancePtr = sqlConnectionProperties.Instance;
                portPtr = sqlConnectionProperties.Port;
                userNamePtr = sqlConnectionProperties.UserName;
                passwordPtr = sqlConnectionProperties.Password;
                postPendStringPtr = sqlConnectionProperties.PostPendString;
            }


            // The connection string holds the plain password; encryption happens only when the
            // domain object is built.
            var dacServices = new DacServices(connectionStringPtr);


            using (dac)
            {
                // Deploy's third argument is upgradeExisting, so an existing database of that name
                // is upgraded to the package schema instead of failing. The using block disposes
                // the loaded package after deployment.
                dacServices.Deploy(dac, databasePtr, true);
            }

            // The password from either source is encrypted here, after deployment has already used
            // the plain value.
            reportingDatabase = new ReportingDatabase(clusterPtr.CoreDB, databasePtr, serverPtr, instancePtr, portPtr, userNamePtr,
                !String.IsNullOrWhiteSpace(passwordPtr)
                ? Encryptor.EncryptKey(passwordPtr)
                : passwordPtr, postPendStringPtr);

            apiReturn.Payload = reportingDatabase;

            return apiReturn;
        }

        /// <summary>
        /// Redeploys the package to a database described only by separate values and upgrades it in
        /// place, as New does. The returned object is built without the cluster's core database and
        /// is neither saved nor matched to an existing entry in the cluster.
        /// </summary>
        [ApiMethod(Verb = "Update", Noun = "ReportingDatabase")]
        public static ApiReturn Update([SessionInject] ApiParameter<ICluster> cluster, 
            [ParamSet("AtomicValues")] 
            ApiParameter<string> database = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> server = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> instance = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> port = null,
            [ParamSet("AtomicValues")] 
            ApiParameter<string> userName = null, 
            [ParamSet("AtomicValues")] 
            ApiParameter<string> password = null, 
            ApiParameter<string> dacPath = null, 
            [ParamSet("AtomicValues")] 
            ApiParameter<string> postPendString = null)
        {
            var apiReturn = new ApiReturn<Api.Configuration.ReportingDatabase>();


            var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster);
            var databasePtr = GenerateApiHelper.GetApiParameterValue(database);
            var serverPtr = GenerateApiHelper.GetApiParameterValue(server);
            var instancePtr = GenerateApiHelper.GetApiParameterValue(instance);
            var portPtr = GenerateApiHelper.GetApiParameterValue(port);
            var userNamePtr = GenerateApiHelper.GetApiParameterValue(userName);
            var passwordPtr = GenerateApiHelper.GetApiParameterValue(password);
            var dacPathPtr = GenerateApiHelper.GetApiParameterValue(dacPath);
            var postPendStringPtr = GenerateApiHelper.GetApiParameterValue(postPendString);

            if (String.IsNullOrWhiteSpace(dacPathPtr))
            {
                dacPathPtr = DefaultReportingDacPath;
            }

            var dac = DacPackage.Load(dacPathPtr);
            
            var dacServices = new DacServices(Capture.Core.Utility.Database.BuildConnection(serverPtr, instancePtr, databasePtr, portPtr, userNamePtr,
                passwordPtr, postPendStringPtr, false));


            using (dac)
            {
                dacServices.Deploy(dac, databasePtr, true);
            }

            var reportingDatabase = new ReportingDatabase(databasePtr, serverPtr, instancePtr, portPtr, userNamePtr,
                !String.IsNullOrWhiteSpace(passwordPtr)
                ? Encryptor.EncryptKey(passwordPtr)
                : passwordPtr, postPendStringPtr);

            apiReturn.Payload = reportingDatabase;

            return apiReturn;
        }

        /// <summary>
        /// Filters the cluster's in-memory list and reads nothing from the server. Each criterion
        /// left empty matches everything, and the criteria that are given are combined with AND.
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "ReportingDatabase")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.Configuration.ReportingDatabase[]> Get(
            [SessionInject] ApiParameter<ICluster> cluster, 
            ApiParameter<string> database = null, 
            ApiParameter<string> server = null,
            ApiParameter<string> instance = null,
            ApiParameter<int?> id = null)
        {
            var apiReturn = new ApiReturn<Api.Configuration.ReportingDatabase[]>();

            var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster);
            var databasePtr = GenerateApiHelper.GetApiParameterValue(database);
            var serverPtr = GenerateApiHelper.GetApiParameterValue(server);
            var instancePtr = GenerateApiHelper.GetApiParameterValue(instance);
            var idPtr = GenerateApiHelper.GetApiParameterValue(id);
            
            // A cluster with a blank connection string is rejected before filtering, even though
            // the filter itself does not use that string.
            if (String.IsNullOrWhiteSpace(clusterPtr.ConnectionString))
            {
                throw new ArgumentException("The Connection String is not valid or you did not provide a valid Cluster.");
            }

            var reportingDatabases = new List<Api.Configuration.ReportingDatabase>();

            // The id criterion is skipped when Logic.IntNullZero is true for it. For example,
            // database Reports with no server, instance or id returns every entry named Reports on
            // any server; adding server SQL01 narrows the result to that server. The ==
            // comparisons are case-sensitive. Cast throws InvalidCastException if a matching entry
            // is not a ReportingDatabase domain object.
            foreach (var rdb in clusterPtr.ReportingDatabases.Where(cd => (Logic.IntNullZero(idPtr) || cd.ID == idPtr) && (String.IsNullOrEmpty(databasePtr) || cd.Name == databasePtr) && ((String.IsNullOrEmpty(serverPtr)) || cd.Server == serverPtr) && (string.IsNullOrEmpty(instancePtr) || cd.Instance == instancePtr)).Cast<ReportingDatabase>())
            {
                reportingDatabases.Add(rdb);
            }
            apiReturn.Payload = reportingDatabases.ToArray();

            return apiReturn;
        }


        /// <summary>
        /// Edits the registered entry whose ID matches the piped object's Id. Each property is
        /// merged through Logic.SetHelper from the piped value and the matching parameter, and then
        /// the entry is written back.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "ReportingDatabase")]
        public static ApiReturn<Api.Configuration.ReportingDatabase> Set([SessionInject] ApiParameter<ICluster> cluster,
            [Required]
            [Pipeline] ApiParameter<Api.Configuration.ReportingDatabase> reportingDatabase,
            ApiParameter<string> database = null,
            ApiParameter<string> server = null,
            ApiParameter<string> instance = null,
            ApiParameter<string> port = null,
            ApiParameter<string> username = null, 
            ApiParameter<string> password = null, 
            ApiParameter<string> postPendString = null)
        {

            var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster);
            var reportingDatabasePtr = GenerateApiHelper.GetApiParameterValue(reportingDatabase);
            var databasePtr = GenerateApiHelper.GetApiParameterValue(database);
            var serverPtr = GenerateApiHelper.GetApiParameterValue(server);
            var instancePtr = GenerateApiHelper.GetApiParameterValue(instance);
            var portPtr = GenerateApiHelper.GetApiParameterValue(port);
            var usernamePtr = GenerateApiHelper.GetApiParameterValue(username);
            var passwordPtr = GenerateApiHelper.GetApiParameterValue(password);
            var postPendStringPtr = GenerateApiHelper.GetApiParameterValue(postPendString);
            

            var apiReturn = new ApiReturn<Api.Configuration.ReportingDatabase>();

            // A missing piped object is reported as an error on the return value instead of being
            // thrown.
            if (reportingDatabasePtr == null)
            {
                apiReturn.AddError(new ArgumentNullException("reportingDatabase"));
            }

            if (GenerateApiHelper.HasErrors(apiReturn))
            {
                return apiReturn;
            }

            // Single throws if no entry, or more than one, has this ID, so the piped object must
            // match an entry in this cluster.
            var domainObj = (ReportingDatabase)clusterPtr.ReportingDatabases.Single(c => c.ID == reportingDatabasePtr.Id);


            domainObj.SetProperty("Name", Logic.SetHelper(reportingDatabasePtr.Name, databasePtr));
            domainObj.SetProperty("Server", Logic.SetHelper(reportingDatabasePtr.Server, serverPtr));
            domainObj.SetProperty("Instance", Logic.SetHelper(reportingDatabasePtr.Instance, instancePtr));
            domainObj.SetProperty("Port", Logic.SetHelper(reportingDatabasePtr.Port, portPtr));
            domainObj.SetProperty("UserName", Logic.SetHelper(reportingDatabasePtr.UserName, usernamePtr));
            // A non-blank new password is encrypted before merging; a blank one is passed to
            // SetHelper as given.
            domainObj.SetProperty("Password", Logic.SetHelper(reportingDatabasePtr.Password, !String.IsNullOrWhiteSpace(passwordPtr)
                ? Encryptor.EncryptKey(passwordPtr)
                : passwordPtr));
            // The domain property for the post-pend value is named DbPostPend, not PostPendString.
            domainObj.SetProperty("DbPostPend", Logic.SetHelper(reportingDatabasePtr.PostPendString, postPendStringPtr));

            // The entry is written only after every property has been merged.
            domainObj.UpdateInDB(); 

            if (reportingDatabasePtr != null)
            {
                // Replace receives the updated domain object and the piped object, and the piped
                // object is what the caller gets back.
                Api.Configuration.ReportingDatabase.Replace(domainObj, reportingDatabasePtr);
            }

            apiReturn.Payload = reportingDatabasePtr;

            return apiReturn;
        }

        /// <summary>
        /// Unregisters the entry matching the piped object's Id. As in Set, Single throws when
        /// there is no unique match.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "ReportingDatabase")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster, 
            
            [Required]
            [Pipeline] ApiParameter<Api.Configuration.ReportingDatabase> reportingDatabase)
        {

            var apiReturn = new ApiReturn();

            var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster);
            var reportingDatabasePtr = GenerateApiHelper.GetApiParameterValue(reportingDatabase);

            var domainObj = (ReportingDatabase)clusterPtr.ReportingDatabases.Single(c => c.ID == reportingDatabasePtr.Id);

            // The store row is removed first, so if RemoveFromDB throws, the cluster's list still
            // holds the entry.
            domainObj.RemoveFromDB();
            clusterPtr.ReportingDatabases.Remove(domainObj);

            return apiReturn;
        }
    }
}
