/*
 * Manages a cluster's cache database records through generated PowerShell and web API verbs:
 * registering a record, deploying the cache schema to a server from a DAC package, querying,
 * editing, removing and resetting. Each verb unwraps its ApiParameter arguments, gathers
 * validation errors into an ApiReturn and returns early if there are any. Otherwise it works on
 * the domain CacheDatabase objects held in the cluster's CacheDatabases list. Add and Remove write
 * to storage before changing that list. New and Update fall back to GetDacPath when no package
 * path is given, then deploy over a connection string that is either parsed into or built from
 * individual server values. Every verb catches exceptions in its body and returns them as errors
 * instead of throwing.
 */
using System;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Api.Configuration;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.Objects;
using ApiGeneratorTargets = ApiGenerator.Contracts.GenerationAttributes.ApiTarget;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using Microsoft.SqlServer.Dac;
using System.IO;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Access;
using Capture.Core.DataLayer;
using Capture.Core.Utility;
using AlvaDor.Encryption;
using System.Linq;
using System.Collections.Generic;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// The class holds no state beyond the two default package paths, and every verb is static with
    /// its cluster parameter marked SessionInject. In each verb, Payload is assigned only at the
    /// end of the try block, so any reply carrying errors from validation or from an exception
    /// leaves it unset by this code.
    /// </summary>
    [GenerateApi(ApiGeneratorTargets.Powershell, ApiGeneratorTargets.Web)]
    public class CacheDatabaseLogic
    {
        // The package that the build lays in Database beside this assembly.
        private static readonly String DefaultCoreServiceCacheDacPath = Path.Combine(Path.GetDirectoryName(typeof(CacheDatabaseLogic).Assembly.Location), "Database", "CacheDatabase.dacpac");
        /// <summary>
        /// This is the relative fallback used by GetDacPath. File.Exists resolves it against the
        /// process's current directory, not the assembly folder, so it matches only when the
        /// process runs from a folder that has a sibling named Database. For example, a current
        /// directory of .../Tools resolves to .../Database/CacheDatabase.dacpac.
        /// </summary>
        private const String DefaultPowershellCacheDacPath = @"..\Database\CacheDatabase.dacpac";

        #region Add CacheDatabase

        /// <summary>
        /// Add a new CacheDatabase, either to the core database or to other cache databases in the case that a new
        /// CacheDatabase has been created in the core database.
        /// 
        /// Required permission: Admin
        /// </summary>
        /// <param name="cluster">Cluster to add CacheDatabase to</param>
        /// <param name="database">Name of the Database to add</param>
        /// <param name="server">Server (DB Server) to add</param>
        /// <param name="instance">Instance (DB Instance) to add</param>
        /// <param name="userName">User Name for CacheDatabase</param>
        /// <param name="password">Database password requires posted strings</param>
        /// <returns>The Updated CacheDatabase</returns>
        [ApiMethod(Verb = "Add", Noun = "CacheDatabase")]
        public static ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase> Add(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ApiParameterSets.ByObject)] ApiParameter<Capture.Core.Data.Api.Configuration.CacheDatabase> cacheDatabase,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> database,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> server,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> instance,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> port,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> userName,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> password,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> postPendString)
        {
            // It is created before the try so that the catch below records any exception on the
            // same object that is returned.
            var apiReturn = new ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase>();
            try
            {
                // Each argument is unwrapped with null passed as the fallback, and the checks
                // below treat a null result as not supplied.
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                var cacheDatabasePtr = GenerateApiHelper.GetApiParameterValue(cacheDatabase, null);
                var databasePtr = GenerateApiHelper.GetApiParameterValue(database, null);
                var serverPtr = GenerateApiHelper.GetApiParameterValue(server, null);
                var instancePtr = GenerateApiHelper.GetApiParameterValue(instance, null);
                var portPtr = GenerateApiHelper.GetApiParameterValue(port, null);
                var userNamePtr = GenerateApiHelper.GetApiParameterValue(userName, null);
                var passwordPtr = GenerateApiHelper.GetApiParameterValue(password, null);
                var postPendPtr = GenerateApiHelper.GetApiParameterValue(postPendString, null);

                // Validation collects every problem instead of stopping at the first, so a caller
                // missing both the cluster and the server gets two errors in one reply.
                if (clusterPtr == null)
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));

                // A whole CacheDatabase object (the ByObject set) takes precedence. When it is
                // present, database and server are not checked, and only its Name must be
                // non-null, so an empty name still passes.
                if (cacheDatabasePtr != null)
                {
                    if(cacheDatabasePtr.Name == null)
                        apiReturn.AddError(new ArgumentException(@"Cache database must contain a name."));
                }
                else
                {
                    // In the atomic values path, database and server are required, while instance,
                    // port, user name, password and post-pend may be null or blank.
                    // Whitespace-only counts as missing; for example, server "  " adds an
                    // ArgumentNullException for server.
                    if (String.IsNullOrWhiteSpace(databasePtr))
                        apiReturn.AddError(new ArgumentNullException(nameof(database)));

                    if (String.IsNullOrWhiteSpace(serverPtr))
                        apiReturn.AddError(new ArgumentNullException(nameof(server)));
                }

                // This stops before any database write when validation found a problem.
                if (GenerateApiHelper.HasErrors(apiReturn))
                    return apiReturn;

                if (cacheDatabasePtr != null)
                {
                    // The domain object is built from the cluster and the API object. Its
                    // ManagementDb is pointed at the core database's connection string before
                    // AddToDB writes the record.
                    var cacheDatabaseDomainObj = new CacheDatabase(clusterPtr, cacheDatabasePtr);
                    cacheDatabaseDomainObj.ManagementDb = new ManagementDB(clusterPtr.CoreDB.ConnectionString);
                    cacheDatabaseDomainObj.AddToDB();
                    // The cluster's in-memory list changes only after AddToDB returns. A failed
                    // write therefore leaves the list as it was, and the exception becomes an
                    // error in the reply.
                    clusterPtr.CacheDatabases.Add(cacheDatabaseDomainObj);
                    // The payload is a new API object built from the domain object after the
                    // write, not the object the caller passed in.
                    apiReturn.Payload = new Capture.Core.Data.Api.Configuration.CacheDatabase(cacheDatabaseDomainObj);
                }
                else
                {
                    // This path ties the record to the cluster's CoreDB. The password is encrypted
                    // with Encryptor.EncryptKey only when it has visible characters, and null,
                    // empty or whitespace is passed unchanged. For example, "" stays "", while
                    // "s3cret" is stored in encrypted form.
                    var cacheDatabaseDomainObj = new CacheDatabase(clusterPtr.CoreDB, databasePtr, serverPtr, instancePtr, portPtr, userNamePtr,
                        String.IsNullOrWhiteSpace(passwordPtr) ? passwordPtr : Encryptor.EncryptKey(passwordPtr), postPendPtr);
                    // As in the object path, the write comes before the list update, so the two
                    // stay in step when the write throws.
                    cacheDatabaseDomainObj.AddToDB();
                    clusterPtr.CacheDatabases.Add(cacheDatabaseDomainObj);
                    apiReturn.Payload = new Capture.Core.Data.Api.Configuration.CacheDatabase(cacheDatabaseDomainObj);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the constructors, AddToDB or the list update are recorded rather
                // than rethrown, so every path ends by returning apiReturn.
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        #region New CacheDatabase

        /// <summary>
        /// Create a new cache database (DB server) and deploy the cache database object to the DB server.
        /// 
        /// Required permission: Admin
        /// </summary>
        /// <param name="cluster">Cluster to add CacheDatabase to</param>
        /// <param name="connectionString">Connection string that defines the database to add</param>
        /// <param name="database">Name of the Database to add</param>
        /// <param name="server">Server (DB Server) to add</param>
        /// <param name="instance">Instance (DB Instance) to add</param>
        /// <param name="port">Port the server is listening on</param>
        /// <param name="userName">User Name for CacheDatabase</param>
        /// <param name="password">Database password requires posted strings</param>
        /// <param name="dacPath">Path to DacPath (optional), default path is normally acceptable</param>
        /// <param name="postPendString">Post pend for args</param>
        /// <returns>The Updated CacheDatabase</returns>
        [ApiMethod(Verb = "New", Noun = "CacheDatabase")]
        [DefaultParamSet(ParamSet = ApiParameterSets.AtomicValues)]
        public static ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase> New(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ApiParameterSets.ConnectionString), Exclude(ApiGeneratorTargets.Powershell)] ApiParameter<String> connectionString,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> database,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> server,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> instance,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> port,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> userName,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> password,
            ApiParameter<String> dacPath,
            [ParamSet(ApiParameterSets.AtomicValues)] ApiParameter<String> postPendString)
        {
            var apiReturn = new ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase>();
            try
            {
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                var connectionStringPtr = GenerateApiHelper.GetApiParameterValue(connectionString, null);
                var databasePtr = GenerateApiHelper.GetApiParameterValue(database, null);
                var serverPtr = GenerateApiHelper.GetApiParameterValue(server, null);
                var instancePtr = GenerateApiHelper.GetApiParameterValue(instance, null);
                var portPtr = GenerateApiHelper.GetApiParameterValue(port, null);
                var userNamePtr = GenerateApiHelper.GetApiParameterValue(userName, null);
                var passwordPtr = GenerateApiHelper.GetApiParameterValue(password, null);
                var postPendPtr = GenerateApiHelper.GetApiParameterValue(postPendString, null);
                // dacPath belongs to no parameter set, so it may accompany either the connection
                // string or the atomic values.
                var dacPathPtr = GenerateApiHelper.GetApiParameterValue(dacPath, null);

                if (clusterPtr == null)
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));

                // A supplied connection string selects its own path, in which the atomic values
                // are not validated because they are overwritten from the parsed string below.
                // This branch is entered only for non-null strings, so the check here catches
                // empty or blank ones; for example, "" yields an ArgumentNullException for
                // connectionString.
                if (connectionStringPtr != null)
                {
                    if (String.IsNullOrWhiteSpace(connectionStringPtr))
                        apiReturn.AddError(new ArgumentNullException(nameof(connectionString)));
                }
                else
                {
                    // Without a connection string, database and server are both required to build
                    // one.
                    if (String.IsNullOrWhiteSpace(databasePtr))
                        apiReturn.AddError(new ArgumentNullException(nameof(database)));

                    if (String.IsNullOrWhiteSpace(serverPtr))
                        apiReturn.AddError(new ArgumentNullException(nameof(server)));
                }

                if (GenerateApiHelper.HasErrors(apiReturn))
                    return apiReturn;

                CacheDatabase domainObj = null;
                // A blank or missing path falls back to GetDacPath, which throws
                // FileNotFoundException when neither default file exists. The catch below returns
                // that as an error.
                if (String.IsNullOrWhiteSpace(dacPathPtr))
                    dacPathPtr = GetDacPath();
                // The package is loaded before any connection work, so a missing or unreadable
                // package fails the call without contacting the target server.
                DacPackage dp = DacPackage.Load(dacPathPtr);
                if (connectionStringPtr != null)
                {
                    // The parsed properties replace every atomic value, including any the caller
                    // also passed, so the connection string is the only source for the deployment
                    // target and for the record built below.
                    var connectionProps = Capture.Core.Utility.Database.ParseConnectionStringProperties(connectionStringPtr);
                    databasePtr = connectionProps.Database;
                    serverPtr = connectionProps.Server;
                    instancePtr = connectionProps.Instance;
                    portPtr = connectionProps.Port;
                    userNamePtr = connectionProps.UserName;
                    passwordPtr = connectionProps.Password;
                    postPendPtr = connectionProps.PostPendString;
                }
                else
                {
                    // The connection string is built from the same atomic values that are later
                    // stored on the record, so the deployment and the record describe the same
                    // server and database.
                    connectionStringPtr = Capture.Core.Utility.Database.BuildConnection(serverPtr, instancePtr, databasePtr, portPtr, userNamePtr, passwordPtr, postPendPtr, false);
                }

                // DacServices connects with the full connection string, while the target database
                // name is passed to Deploy separately.
                DacServices ds = new DacServices(connectionStringPtr);
                // The using block disposes the loaded package once Deploy returns or throws.
                using (dp)
                {
                    // The third argument of DacServices.Deploy is upgradeExisting. With true, an
                    // existing database of that name is upgraded to the package's schema rather
                    // than the deploy failing, and a missing one is created.
                    ds.Deploy(dp, databasePtr, true);
                }

                // Unlike Add, there is no AddToDB call and no change to the cluster's list here,
                // so the payload describes only the deployed database. The password is encrypted
                // unless blank, and when a connection string was given it is the parsed one.
                domainObj = new CacheDatabase(clusterPtr.CoreDB, databasePtr, serverPtr, instancePtr, portPtr, userNamePtr,
                    String.IsNullOrWhiteSpace(passwordPtr) ? passwordPtr : Encryptor.EncryptKey(passwordPtr), postPendPtr);

                apiReturn.Payload = new Capture.Core.Data.Api.Configuration.CacheDatabase(domainObj);
            }
            catch (Exception ex)
            {
                // Deployment failures from DacServices, and package load failures, arrive here as
                // exceptions and are returned as errors.
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        #region Update CacheDatabase

        /// <summary>
        /// Upgrade a cache database (DB server) and deploy the cache database object to the DB server.
        /// 
        /// Required permission: Admin
        /// </summary>
        /// <param name="cluster">Cluster to add CacheDatabase to</param>
        /// <param name="database">Name of the Database to add</param>
        /// <param name="server">Server (DB Server) to add</param>
        /// <param name="instance">Instance (DB Instance) to add</param>
        /// <param name="port">Port the server is listening on</param>
        /// <param name="username">User Name for CacheDatabase</param>
        /// <param name="password">Database password requires posted strings</param>
        /// <param name="postPendString">Post Pend for JDBC</param>
        /// <param name="dacPath">Path to DacPath (optional), default path is normally acceptable</param>
        /// <returns>The Updated CacheDatabase</returns>
        [ApiMethod(Verb = "Update", Noun = "CacheDatabase")]
        public static ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase> Update(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            ApiParameter<String> database,
            ApiParameter<String> server,
            ApiParameter<String> instance,
            ApiParameter<String> port,
            ApiParameter<String> username,
            ApiParameter<String> password,
            [Exclude(ApiGeneratorTargets.Powershell)] ApiParameter<String> dacPath,
            ApiParameter<String> postPendString)
        {
            var apiReturn = new ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase>();
            try
            {
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                var databasePtr = GenerateApiHelper.GetApiParameterValue(database, null);
                var serverPtr = GenerateApiHelper.GetApiParameterValue(server, null);
                var instancePtr = GenerateApiHelper.GetApiParameterValue(instance, null);
                var portPtr = GenerateApiHelper.GetApiParameterValue(port, null);
                var usernamePtr = GenerateApiHelper.GetApiParameterValue(username, null);
                var passwordPtr = GenerateApiHelper.GetApiParameterValue(password, null);
                var postPendPtr = GenerateApiHelper.GetApiParameterValue(postPendString, null);
                var dacPathPtr = GenerateApiHelper.GetApiParameterValue(dacPath, null);

                if (clusterPtr == null)
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));

                // Unlike New, there is no connection-string form, so database and server are
                // always required.
                if (String.IsNullOrWhiteSpace(databasePtr))
                    apiReturn.AddError(new ArgumentNullException(nameof(database)));

                if (String.IsNullOrWhiteSpace(serverPtr))
                    apiReturn.AddError(new ArgumentNullException(nameof(server)));

                if (GenerateApiHelper.HasErrors(apiReturn))
                    return apiReturn;

                // The fallback and its FileNotFoundException behave the same as in New.
                if (String.IsNullOrWhiteSpace(dacPathPtr))
                    dacPathPtr = GetDacPath();

                DacPackage dp = DacPackage.Load(dacPathPtr);
                // The connection string carries the plain-text password, while the record built
                // afterwards holds the encrypted one.
                string connStr = Capture.Core.Utility.Database.BuildConnection(serverPtr, instancePtr, databasePtr, portPtr, usernamePtr, passwordPtr, postPendPtr, false);
                DacServices ds = new DacServices(connStr);
                using (dp)
                {
                    // Deploy with upgradeExisting set to true brings an existing database up to
                    // the package's schema.
                    ds.Deploy(dp, databasePtr, true);
                }

                // This constructor takes no cluster or CoreDB, and the cluster's list is neither
                // consulted nor changed. The payload is therefore built from the supplied values,
                // not from a stored record.
                var domainObj = new CacheDatabase(databasePtr, serverPtr, instancePtr, portPtr, usernamePtr,
                        String.IsNullOrWhiteSpace(passwordPtr) ? passwordPtr : Encryptor.EncryptKey(passwordPtr), postPendPtr);
                apiReturn.Payload = new Capture.Core.Data.Api.Configuration.CacheDatabase(domainObj);
            }
            catch (Exception ex)
            {
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        #region Get CacheDatabase
        /// <summary>
        /// Get CacheDatabases and their Ids.  If no CacheDatabaseId is provided all CacheDatabases will beretrieved.
        /// 
        /// Required permission: DBGetRead
        /// </summary>
        /// <param name="cluster">Cluster to add CacheDatabase to</param>
        /// <param name="database">Name of the Database to add</param>
        /// <param name="server">Server (DB Server) to add</param>
        /// <param name="instance">Instance (DB Instance) to add</param>
        /// <param name="cacheDatabaseId">Id of the CacheDatabase</param>
        /// <returns>The enumerable Enumerable of CacheDatabases and Ids</returns>
        [ApiMethod(Verb = "Get", Noun = "CacheDatabase")]
        [DefaultParamSet(ParamSet = ApiParameterSets.None)]
        public static ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase[]> Get(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            ApiParameter<String> database,
            ApiParameter<String> server,
            ApiParameter<String> instance,
            ApiParameter<int?> cacheDatabaseId)
        {
            var apiReturn = new ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase[]>();

            try
            {
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                // The string filters default to empty, which the predicate below treats as
                // matching anything. The id defaults to 0.
                var databasePtr = GenerateApiHelper.GetApiParameterValue(database, "");
                var serverPtr = GenerateApiHelper.GetApiParameterValue(server, "");
                var instancePtr = GenerateApiHelper.GetApiParameterValue(instance, "");
                var cacheDatabaseIdPtr = GenerateApiHelper.GetApiParameterValue(cacheDatabaseId, (int?)0);

                // This returns at once because the query below dereferences the cluster.
                if (clusterPtr == null)
                {
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));
                    return apiReturn;
                }

                // Filtering is deferred until ToArray below, so exceptions from the predicate or
                // the cast surface there, still inside the try.
                var resultsEnumerable = clusterPtr.CacheDatabases
                    .Where(cd =>
                    {
                        // The id filter applies unless IntNullZero is true for the given id. When
                        // it applies, any entry whose ID differs is dropped before the string
                        // filters are evaluated.
                        if (!cacheDatabaseIdPtr.IntNullZero()
                            && cd.ID != cacheDatabaseIdPtr)
                        {
                            return false;
                        }
                        // Each string filter is skipped when null or empty; otherwise it needs an
                        // exact, case-sensitive match, and all three must hold. For example,
                        // database "Cache1" with server and instance omitted keeps every entry
                        // named Cache1 on any server. A whitespace-only server such as " " is not
                        // empty, so it filters for a server equal to " ".
                        if ((String.IsNullOrEmpty(databasePtr)
                            || cd.Name == databasePtr)
                            && (String.IsNullOrEmpty(serverPtr)
                            || cd.Server == serverPtr)
                            && (String.IsNullOrEmpty(instancePtr)
                            || cd.Instance == instancePtr))
                        {
                            return true;
                        }
                        return false;
                    })
                    .Cast<CacheDatabase>();

                // The cast to the domain CacheDatabase throws InvalidCastException for any list
                // entry of another type, which is then returned as an error. Each match is wrapped
                // in a new API object, and no matches gives an empty array.
                apiReturn.Payload = resultsEnumerable
                    .Select(result => new Capture.Core.Data.Api.Configuration.CacheDatabase(result))
                    .ToArray();
            }
            catch (Exception ex)
            {
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        #region Set CacheDatabase
        /// <summary>
        /// Update the values of the CacheDatabase with supplied values
        /// 
        /// Required permission: DBUpdate
        /// </summary>
        /// <param name="cluster">Cluster for the CacheDatabase</param>
        /// <param name="cacheDatabase">CacheDatabase to update</param>
        /// <param name="cacheDatabaseId">CacheDatabase Id to lookup and update, instead of supplying CacheDatabase object</param>
        /// <param name="active">Value to update active to</param>
        /// <param name="database">Value to update database to</param>
        /// <param name="server">Value to update server to</param>
        /// <param name="instance">Value to update instance to</param>
        /// <param name="port">Value to update port to</param>
        /// <param name="username">Value to update username to</param>
        /// <param name="password">Value to update password to</param>
        /// <returns>The updated Cache Database</returns>
        [ApiMethod(Verb = "Set", Noun = "CacheDatabase")]
        public static ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase> Set(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ApiParameterSets.ByObject), Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<Capture.Core.Data.Api.Configuration.CacheDatabase> cacheDatabase = null,
            [Pipeline, ParamSet(ApiParameterSets.ById), Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<int?> cacheDatabaseId = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<bool?> active = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> database = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> server = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> instance = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> port = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> username = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> password = null,
            [Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<String> postPendString = null)
        {
            var apiReturn = new ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase>();
            try
            {
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                var cacheDatabasePtr = GenerateApiHelper.GetApiParameterValue(cacheDatabase, null);
                var cacheDatabaseIdPtr = GenerateApiHelper.GetApiParameterValue(cacheDatabaseId, null);
                var activePtr = GenerateApiHelper.GetApiParameterValue(active, null);
                var databasePtr = GenerateApiHelper.GetApiParameterValue(database, null);
                var serverPtr = GenerateApiHelper.GetApiParameterValue(server, null);
                var instancePtr = GenerateApiHelper.GetApiParameterValue(instance, null);
                var portPtr = GenerateApiHelper.GetApiParameterValue(port, null);
                var usernamePtr = GenerateApiHelper.GetApiParameterValue(username, null);
                var passwordPtr = GenerateApiHelper.GetApiParameterValue(password, null);
                var postPendPtr = GenerateApiHelper.GetApiParameterValue(postPendString, null);

                if (clusterPtr == null)
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));

                // Either the object or the id must identify the target. The error names
                // cacheDatabase even when only the id was expected.
                if (cacheDatabasePtr == null && !cacheDatabaseIdPtr.HasValue)
                    apiReturn.AddError(new ArgumentNullException(nameof(cacheDatabase)));

                if (GenerateApiHelper.HasErrors(apiReturn))
                    return apiReturn;

                // When an id is supplied, it wins over a supplied object, which is replaced by an
                // API copy of the cluster entry with that id.
                if (cacheDatabaseIdPtr.HasValue)
                {
                    cacheDatabasePtr =
                        new Capture.Core.Data.Api.Configuration.CacheDatabase(
                            clusterPtr.CacheDatabases
                                .SingleOrDefault(c => c.ID == cacheDatabaseIdPtr));
                }

                // The target is looked up in the cluster's list by the API object's Id. Single
                // throws when no entry, or more than one, has that Id, and the exception is
                // returned as an error. The cast requires the entry to be a domain CacheDatabase.
                var domainObj = (CacheDatabase)clusterPtr.CacheDatabases.Single(c=>c.ID == (cacheDatabasePtr != null ? cacheDatabasePtr.Id : cacheDatabaseIdPtr));
                if (cacheDatabasePtr == null)
                    cacheDatabasePtr = new Capture.Core.Data.Api.Configuration.CacheDatabase(domainObj);

                // Each property is written through SetProperty, using the value that SetHelper
                // produces from the API object's current value and the matching argument.
                domainObj.SetProperty(nameof(domainObj.Name), cacheDatabasePtr.Name.SetHelper(databasePtr));
                domainObj.SetProperty(nameof(domainObj.Server), cacheDatabasePtr.Server.SetHelper(serverPtr));
                domainObj.SetProperty(nameof(domainObj.Instance), cacheDatabasePtr.Instance.SetHelper(instancePtr));
                domainObj.SetProperty(nameof(domainObj.Port), cacheDatabasePtr.Port.SetHelper(portPtr));
                domainObj.SetProperty(nameof(domainObj.UserName), cacheDatabasePtr.UserName.SetHelper(usernamePtr));
                // A new password is encrypted before SetHelper sees it, while a blank one is
                // passed as is; for example, "" reaches SetHelper unencrypted.
                domainObj.SetProperty(nameof(domainObj.Password), cacheDatabasePtr.Password.SetHelper(string.IsNullOrWhiteSpace(passwordPtr) ? passwordPtr : Encryptor.EncryptKey(passwordPtr)));
                domainObj.SetProperty(nameof(domainObj.Active), cacheDatabasePtr.Active.SetHelper(activePtr));
                // The API object's PostPendString maps onto the domain property DbPostPend.
                domainObj.SetProperty(nameof(domainObj.DbPostPend), cacheDatabasePtr.PostPendString.SetHelper(postPendPtr));
                // All properties are set in memory first and then persisted by a single UpdateInDB
                // call.
                domainObj.UpdateInDB();
                // Replace runs only after UpdateInDB returns. The payload is then built fresh from
                // the updated domain object.
                Capture.Core.Data.Api.Configuration.CacheDatabase.Replace(domainObj, cacheDatabasePtr);
                apiReturn.Payload = new Capture.Core.Data.Api.Configuration.CacheDatabase(domainObj);
            }
            catch (Exception ex)
            {
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        #region Remove CacheDatabase
        /// <summary>
        /// Remove CacheDatabase of either the provided CacheDatabase object or the provided CacheDatabase Id
        /// 
        /// Required permission: Admin
        /// </summary>
        /// <param name="cluster">Cluster to add CacheDatabase to</param>
        /// <param name="cacheDatabase">CacheDatabase to Remove</param>
        /// <param name="cacheDatabaseId">Id of the CacheDatabase to Remove</param>
        /// <returns>The removed CacheDatabase</returns>
        [ApiMethod(Verb = "Remove", Noun = "CacheDatabase")]
        public static ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase> Remove(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ApiParameterSets.ByObject), Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<Capture.Core.Data.Api.Configuration.CacheDatabase> cacheDatabase = null,
            [Pipeline, ParamSet(ApiParameterSets.ById), Exclude(ApiGeneratorTargets.Powershell)] ApiParameter<int?> cacheDatabaseId = null)
        {
            var apiReturn = new ApiReturn<Capture.Core.Data.Api.Configuration.CacheDatabase>();
            try
            {
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                var cacheDatabasePtr = GenerateApiHelper.GetApiParameterValue(cacheDatabase, null);
                var cacheDatabaseIdPtr = GenerateApiHelper.GetApiParameterValue(cacheDatabaseId, null);


                if (clusterPtr == null)
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));

                // As in Set, either the object or the id must be given. When both are given, the
                // object's Id drives the lookup below.
                if (cacheDatabasePtr == null && !cacheDatabaseIdPtr.HasValue)
                    apiReturn.AddError(new ArgumentException(@"CacheDatabase object or CacheDatabase Id required"));

                if (GenerateApiHelper.HasErrors(apiReturn))
                    return apiReturn;

                // Single throws when the Id matches no entry or several, and the exception becomes
                // the returned error.
                var domainObj = (CacheDatabase)clusterPtr.CacheDatabases.Single(c => c.ID == (cacheDatabasePtr != null ? cacheDatabasePtr.Id : cacheDatabaseIdPtr));
                // The search receives the cluster parameter unchanged, together with the id
                // argument as supplied.
                var workQueueSearch =
                    WorkQueueLogic.Search(cluster, cacheDatabaseId: cacheDatabaseIdPtr);

                // The search output is copied into this reply before the search's errors are
                // checked, so the caller sees it even when the search failed.
                apiReturn.AppendOutputRecords(workQueueSearch.OutputRecords);

                // A failed search stops the removal before anything is deleted.
                if (GenerateApiHelper.HasErrors(workQueueSearch))
                    return apiReturn;

                // Any returned work queue that points at this cache database blocks removal. For
                // example, one queue whose CacheDatabaseId equals the target's ID produces an
                // error and leaves both the stored record and the list untouched.
                if (workQueueSearch.Payload.Any(wq => wq.CacheDatabaseId.Equals(domainObj.ID)))
                {
                    apiReturn.AddError(new Exception("Attempt to remove Cache Database with existant work."));
                    return apiReturn;
                }
                // The stored record is removed before the list entry, so a failing RemoveFromDB
                // leaves the cluster's list unchanged. The payload is built from the removed
                // domain object.
                domainObj.RemoveFromDB();
                clusterPtr.CacheDatabases.Remove(domainObj);
                apiReturn.Payload = new Capture.Core.Data.Api.Configuration.CacheDatabase(domainObj);
            }
            catch (Exception ex)
            {
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        #region Reset CacheDatabase

        /// <summary>
        /// Reset the CacheDatabase, moving all errored pages to pending
        /// 
        /// Required permission: DBUpdate
        /// </summary>
        /// <param name="cluster">Cluster for the CacheDatabase</param>
        /// <param name="cacheDatabase">CacheDatabase to reset</param>
        /// <param name="cacheDatabaseId">CacheDatabase Id to lookup and reset, instead of supplying CacheDatabase object</param>
        /// <returns>Success if CacheDatabase is successfully reset</returns>
        [ApiMethod(Verb = "Reset", Noun = "CacheDatabase")]
        public static ApiReturn<bool> Reset(
            [SessionInject]
            ApiParameter<ICluster> cluster,
            [Pipeline, ParamSet(ApiParameterSets.ByObject), Exclude(ApiGeneratorTargets.Powershell)]
            ApiParameter<Capture.Core.Data.Api.Configuration.CacheDatabase> cacheDatabase,
            [Pipeline, ParamSet(ApiParameterSets.ById), Exclude(ApiGeneratorTargets.Powershell)] ApiParameter<int?> cacheDatabaseId)
        {
            var apiReturn = new ApiReturn<bool>();
            try
            {
                var clusterPtr = GenerateApiHelper.GetApiParameterValue(cluster, null);
                var cacheDatabasePtr = GenerateApiHelper.GetApiParameterValue(cacheDatabase, null);
                var cacheDatabaseIdPtr = GenerateApiHelper.GetApiParameterValue(cacheDatabaseId, null);

                if (clusterPtr == null)
                    apiReturn.AddError(new ArgumentNullException(nameof(cluster)));

                if (cacheDatabasePtr == null && !cacheDatabaseIdPtr.HasValue)
                    apiReturn.AddError(new ArgumentException(@"CacheDatabase object or CacheDatabase Id required"));

                if (GenerateApiHelper.HasErrors(apiReturn))
                    return apiReturn;

                // An id, when given, takes precedence over the object and must exist in the
                // cluster's list. Unlike Set and Remove, a missing id produces a specific error
                // here rather than an exception from the lookup.
                if (cacheDatabaseIdPtr.HasValue)
                {
                    var foundCacheDatabase =
                            clusterPtr.CacheDatabases
                                .SingleOrDefault(cd => cd.ID == cacheDatabaseIdPtr);

                    if (foundCacheDatabase == null)
                    {
                        apiReturn.AddError(new ArgumentException($@"Could not find Cache Database with cacheDatabaseId {cacheDatabaseIdPtr}"));
                        return apiReturn;
                    }

                    cacheDatabasePtr =
                        new Capture.Core.Data.Api.Configuration.CacheDatabase(foundCacheDatabase);
                }

                // A domain CacheDatabase is built from the cluster and the API object, then
                // wrapped in a CacheDB access object on which ResetCacheDatabase runs. In the
                // object path, the object is used as passed, without being matched against the
                // cluster's list.
                var accessObject = new CacheDB(new CacheDatabase(clusterPtr, cacheDatabasePtr));
                accessObject.ResetCacheDatabase();
                // The payload becomes true only after ResetCacheDatabase returns without throwing.
                apiReturn.Payload = true;
            }
            catch (Exception ex)
            {
                apiReturn.AddError(ex);
            }
            return apiReturn;
        }
        #endregion

        /// <summary>
        /// Picks the package path for New and Update: the Database folder beside this assembly
        /// first, then the relative fallback resolved against the current directory. It throws
        /// FileNotFoundException when neither file exists, and both callers catch that and return
        /// it as an error.
        /// </summary>
        private static String GetDacPath()
        {
            if (File.Exists(DefaultCoreServiceCacheDacPath))
                return DefaultCoreServiceCacheDacPath;

            if (File.Exists(DefaultPowershellCacheDacPath))
                return DefaultPowershellCacheDacPath;

            throw new FileNotFoundException(@"Cache Database DacPack not found.  Please ensure that database files are installed and that the given path is correct.");
        }
    }
}
