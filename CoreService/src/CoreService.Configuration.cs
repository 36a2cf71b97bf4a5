namespace CoreService
{
    using ApiGenerator.Contracts.Objects;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Configuration;
    using CoreServiceTypes.Common;
    using System;
    using System.ServiceModel;
    using CacheDatabase = Capture.Core.Data.Api.Configuration.CacheDatabase;
    using CachePath = Capture.Core.Data.Api.Configuration.CachePath;
    using MonitorDatabase = Capture.Core.Data.Api.Configuration.MonitorDatabase;
    using ReportingDatabase = Capture.Core.Data.Api.Configuration.ReportingDatabase;
    using Role = Capture.Core.Data.Api.Configuration.Role;
    using ServiceEndpoint = Capture.Core.Data.Api.Configuration.ServiceEndpoint;

    public partial class CoreService : ICoreService
    {
        #region Monitor Database

        /// <summary>
        /// Sets a Monitor Database in the cluster configuration.
        /// </summary>
        /// <param name="monitorDatabase"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<MonitorDatabase> SetMonitorDatabase(MonitorDatabase monitorDatabase, string postPendString)
        {
            var result = MonitorDatabaseLogic.Set(
                Cluster,
                monitorDatabase,
                postPendString: postPendString);

            return new DataOperationResult<MonitorDatabase>(result.Payload);
        }

        /// <summary>
        /// Removes a Monitor Database from the database.
        /// </summary>
        /// <param name="monitorDatabase"></param>
        /// <returns></returns>
        public DataOperationResult<MonitorDatabase> RemoveMonitorDatabase(MonitorDatabase monitorDatabase)
        {
            var result = MonitorDatabaseLogic.Remove(Cluster, monitorDatabase);
            return new DataOperationResult<MonitorDatabase>(result.Payload);
        }

        #endregion

        #region Cache Database

        /// <summary>
        /// Adds a new cache database.
        /// </summary>
        /// <param name="cacheDatabase"></param>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<CacheDatabase> AddCacheDatabase(
            CacheDatabase cacheDatabase,
            string database, string server, string instance, string port, string userName, string password,
            string postPendString)
        {
            var result = CacheDatabaseLogic.Add(
                Cluster,
                cacheDatabase,
                database,
                server,
                instance,
                port,
                userName,
                password,
                postPendString);

            return new DataOperationResult<CacheDatabase>(result.Payload);
        }

        /// <summary>
        /// Creates a new cache database from the supplied values.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="dacPath"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<CacheDatabase> NewCacheDatabaseAtomicValues(string database, string server, string instance, string port, string userName, string password, string dacPath, string postPendString)
        {
            var result = CacheDatabaseLogic.New(
                Cluster,
                connectionString: null,
                database: database,
                server: server,
                instance: instance,
                port: port,
                userName: userName,
                password: password,
                dacPath: dacPath,
                postPendString: postPendString);

            return new DataOperationResult<CacheDatabase>(result.Payload);
        }

        /// <summary>
        /// Updates a cache database from the supplied values.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="port"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<CacheDatabase> UpdateCacheDatabase(string database, string server, string instance, string port, string username, string password, string postPendString)
        {
            var result = CacheDatabaseLogic.Update(
                Cluster,
                database: database,
                server: server,
                instance: instance,
                port: port,
                username: username,
                password: password,
                dacPath: null,
                postPendString: postPendString);

            return new DataOperationResult<CacheDatabase>(result.Payload);
        }

        /// <summary>
        /// Gets a list of cachedatabases.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataOperationResult<CacheDatabase[]> GetCacheDatabase(string database, string server, string instance, int? id)
        {
            var result = CacheDatabaseLogic.Get(
                Cluster,
                database: database,
                server: server,
                instance: instance,
                cacheDatabaseId: id);

            return new DataOperationResult<CacheDatabase[]>(result.Payload);
        }

        /// <summary>
        /// Sets a cache database
        /// </summary>
        /// <param name="cacheDatabase"></param>
        /// <returns></returns>
        public DataOperationResult<CacheDatabase> SetCacheDatabase(CacheDatabase cacheDatabase)
        {
            var result = CacheDatabaseLogic.Set(
                Cluster,
                cacheDatabase);

            return new DataOperationResult<CacheDatabase>(result.Payload);
        }

        /// <summary>
        /// Removes a cache database
        /// </summary>
        /// <param name="cacheDatabase"></param>
        /// <returns></returns>
        public DataOperationResult<CacheDatabase> RemoveCacheDatabase(CacheDatabase cacheDatabase)
        {
            var result = CacheDatabaseLogic.Remove(
                Cluster,
                cacheDatabase);

            return new DataOperationResult<CacheDatabase>(result.Payload);
        }

        #endregion

        #region Cache Path

        /// <summary>
        /// Addings a cache path.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="location"></param>
        /// <param name="dateTimeCode"></param>
        /// <param name="autoCreate"></param>
        /// <param name="weight"></param>
        /// <param name="tempDirectory"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public DataOperationResult<CachePath> AddCachePathExplicitCredentials(string name, string location, string dateTimeCode, bool autoCreate, int weight, string tempDirectory, string userName, string password)
        {
            var result = CachePathLogic.Add(
                Cluster,
                name: name,
                location: location,
                dateTimeCode: dateTimeCode,
                autoCreate: autoCreate,
                weight: weight,
                tempDirectory: tempDirectory,
                userName: userName,
                password: password);

            return new DataOperationResult<CachePath>(result.Payload);
        }

        /// <summary>
        /// Addings a cache path.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="location"></param>
        /// <param name="dateTimeCode"></param>
        /// <param name="autoCreate"></param>
        /// <param name="weight"></param>
        /// <param name="tempDirectory"></param>
        /// <returns></returns>
        public DataOperationResult<CachePath> AddCachePathCredentialObject(string name, string location, string dateTimeCode, bool autoCreate, int weight, string tempDirectory)
        {
            var result = CachePathLogic.Add(
                Cluster,
                name: name,
                location: location,
                dateTimeCode: dateTimeCode,
                autoCreate: autoCreate,
                weight: weight,
                tempDirectory: tempDirectory);

            return new DataOperationResult<CachePath>(result.Payload);
        }

        /// <summary>
        /// Gets a list of cache path's based on supplied parameters.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="location"></param>
        /// <param name="dateFoldering"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataOperationResult<CachePath[]> GetCachePath(string name, string location, string dateFoldering, int? id)
        {
            var result = CachePathLogic.Get(
                Cluster,
                name: name,
                location: location,
                dateFoldering: dateFoldering,
                cachePathId: id);

            return new DataOperationResult<CachePath[]>(result.Payload);
        }

        /// <summary>
        /// Sets the cache path based on the supplied cachePath field.
        /// 
        /// overrides weight and name.
        /// 
        /// </summary>
        /// <param name="cachePath"></param>
        /// <param name="weight"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataOperationResult<bool> SetCachePath(CachePath cachePath, int weight, string name)
        {
            var result = CachePathLogic.Set(
                Cluster,
                cachePath: cachePath,
                weight: weight,
                name: name);

            return new DataOperationResult<bool>(!result.HasError());
        }

        /// <summary>
        /// Removes the supplied cache path.
        /// </summary>
        /// <param name="cachePath"></param>
        /// <returns></returns>
        public DataOperationResult<bool> RemoveCachePath(CachePath cachePath)
        {
            var result = CachePathLogic.Remove(
                Cluster,
                cachePath: cachePath);

            return new DataOperationResult<bool>(!result.HasError());
        }

        #endregion

        #region Reporting Database

        /// <summary>
        /// Adds a reporting database.
        /// </summary>
        /// <param name="reportingDatabase"></param>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<ReportingDatabase> AddReportingDatabase(
            ReportingDatabase reportingDatabase,
            string database, string server, string instance, string port, string userName, string password,
            string postPendString)
        {
            var result = ReportingDatabaseLogic.Add(
                Cluster,
                reportingDatabase,
                database,
                server,
                instance,
                port,
                userName,
                password,
                postPendString);

            return new DataOperationResult<ReportingDatabase>(result.Payload);
        }

        /// <summary>
        /// Creates a new reporting database from the supplied values.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="port"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="dacPath"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<ReportingDatabase> NewReportingDatabaseAtomicValues(string database, string server, string instance, string port, string userName, string password, string dacPath, string postPendString)
        {
            var result = ReportingDatabaseLogic.New(
                Cluster,
                database: database,
                server: server,
                instance: instance,
                port: port,
                userName: userName,
                password: password,
                dacPath: dacPath,
                postPendString: postPendString);

            return new DataOperationResult<ReportingDatabase>(result.Payload);
        }

        /// <summary>
        /// Updates a reporting database from the supplied values.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="port"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<bool> UpdateReportingDatabase(string database, string server, string instance, string port, string username, string password, string postPendString)
        {
            var result = ReportingDatabaseLogic.Update(
                Cluster,
                database: database,
                server: server,
                instance: instance,
                port: port,
                userName: username,
                password: password,
                postPendString: postPendString);

            return new DataOperationResult<bool>(!result.HasError());
        }

        /// <summary>
        /// Gets a list of Reporting databases based on supplied parameters.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="instance"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataOperationResult<ReportingDatabase[]> GetReportingDatabase(string database, string server, string instance, int? id)
        {
            var result = ReportingDatabaseLogic.Get(
                Cluster,
                database: database,
                server: server,
                instance: instance,
                id: id);

            return new DataOperationResult<ReportingDatabase[]>(result.Payload);
        }

        /// <summary>
        /// Sets the reporting database based on the supplied field.
        /// </summary>
        /// <param name="reportingDatabase"></param>
        /// <param name="postPendString"></param>
        /// <returns></returns>
        public DataOperationResult<ReportingDatabase> SetReportingDatabase(ReportingDatabase reportingDatabase, string postPendString)
        {
            var result = ReportingDatabaseLogic.Set(
                Cluster,
                reportingDatabase,
                postPendString: postPendString);

            return new DataOperationResult<ReportingDatabase>(result.Payload);
        }

        /// <summary>
        /// Removes the supplied reporting database
        /// </summary>
        /// <param name="reportingDatabase"></param>
        /// <returns></returns>
        public DataOperationResult<bool> RemoveReportingDatabase(ReportingDatabase reportingDatabase)
        {
            var result = ReportingDatabaseLogic.Remove(
                Cluster,
                reportingDatabase);

            return new DataOperationResult<bool>(!result.HasError());
        }
        #endregion

        #region Role

        /// <summary>
        /// Adds a role
        /// </summary>
        /// <param name="defaultWorkflowThreads"></param>
        /// <param name="defaultPollingInterval"></param>
        /// <param name="name"></param>
        /// <param name="defaultJobThreads"></param>
        /// <returns></returns>
        public DataOperationResult<Role> AddRole(int? defaultWorkflowThreads, int? defaultPollingInterval, string name, int? defaultJobThreads)
        {
            var result = RoleLogic.Add(
                Cluster,
                defaultWorkflowThreads: defaultWorkflowThreads,
                defaultPollingInterval: defaultPollingInterval,
                name: name,
                defaultJobThreads: defaultJobThreads);

            return new DataOperationResult<Role>(result.Payload);
        }

        /// <summary>
        /// Gets a list of roles
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataOperationResult<Role[]> GetRole(Guid? id, string name)
        {
            var result = RoleLogic.Get(
                Cluster,
                id: id,
                name: name);

            return new DataOperationResult<Role[]>(result.Payload);
        }

        /// <summary>
        /// Sets role based on supplied role field.
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public DataOperationResult<Role> SetRole(Role role)
        {
            var result = RoleLogic.Set(
                Cluster,
                role: role);

            return new DataOperationResult<Role>(result.Payload);
        }

        /// <summary>
        /// Removes a role 
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public DataOperationResult<bool> RemoveRole(Role role)
        {
            var result = RoleLogic.Remove(
                Cluster,
                role: role);

            return new DataOperationResult<bool>(!result.HasError());
        }
        #endregion

        #region Service Endpoint

        /// <summary>
        /// Adds service endpoint.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serviceName"></param>
        /// <param name="tempDirectory"></param>
        /// <returns></returns>
        public DataOperationResult<ServiceEndpoint> AddServiceEndpointExplicit(string machineName, string serviceName, string tempDirectory)
        {
            var result = ServiceEndpointLogic.Add(
                Cluster,
                machineName: machineName,
                serviceName: serviceName,
                tempDirectory: tempDirectory);

            return new DataOperationResult<ServiceEndpoint>(result.Payload);
        }

        /// <summary>
        /// Gets a list of Service endpoints.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="machineName"></param>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public DataOperationResult<ServiceEndpoint[]> GetServiceEndpoint(int? id, string machineName, string serviceName)
        {
            var result = ServiceEndpointLogic.Get(
                Cluster,
                id.HasValue ? (ApiParameter<int>)id.Value : null,
                machineName: machineName,
                serviceName: serviceName);

            return new DataOperationResult<ServiceEndpoint[]>(result.Payload);
        }

        /// <summary>
        /// Sets a service endpoint based on supplied endpoint field.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        public DataOperationResult<ServiceEndpoint> SetServiceEndpoint(ServiceEndpoint endpoint)
        {
            var result = ServiceEndpointLogic.Set(
                Cluster,
                serviceEndpoint: endpoint);

            return new DataOperationResult<ServiceEndpoint>(result.Payload);
        }

        /// <summary>
        /// Removes a Service endpoint based on the supplied endpoint field
        /// </summary>
        /// <param name="endpoint"></param>
        public OperationResult RemoveServiceEndpointServiceEndpoint(ServiceEndpoint endpoint)
        {
            var result = ServiceEndpointLogic.Remove(
                Cluster,
                serviceEndpoint: endpoint);

            return new OperationResult();
        }

        /// <summary>
        /// Removes a Service Endpoint based on the supplied service name and machine name
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="machineName"></param>
        public OperationResult RemoveServiceEndpointServiceName(string serviceName, string machineName)
        {
            var result = ServiceEndpointLogic.Remove(
                Cluster,
                serviceName: serviceName,
                machineName: machineName);

            return new OperationResult();
        }

        #endregion
    }
}
