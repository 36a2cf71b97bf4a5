/*
 * Offers add, list, update, remove and refresh operations for the service endpoints held by a
 * cluster, each exposed as a PowerShell and Web API command. Every method unwraps its ApiParameter
 * arguments and answers with an ApiReturn. Add, Get, Set and Remove also report a missing cluster
 * as an error and turn any exception into an error on that return rather than letting it escape.
 * Writes go to the database first, and only then is the cluster's in-memory ServiceEndpoints
 * collection changed. Sync finds an endpoint through Get and posts a refresh directive for it.
 */
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using KLLogCodes = EVVIVO.Logging.Multicast.Contracts.LogCodes;
using Capture.Core.Data;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Configuration;
using Capture.Core.Utility;
using Required = ApiGenerator.Contracts.GenerationAttributes.Parameter.Required;

namespace Capture.Core.Data.Configuration
{
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WebApi)]
    public class ServiceEndpointLogic
    {
        private const string ExeFileName = "CoreServiceHost.exe";

        private const string EndpointName = "AlvaDor Content Manager Core Endpoint";

        /// <summary>
        /// Creates the endpoint on the cluster's core database and inserts it with AddToDB before
        /// appending it to the cluster collection. If the insert throws, the collection is left as
        /// it was and the exception comes back as an error.
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "ServiceEndpoint")]
        public static ApiReturn<Api.Configuration.ServiceEndpoint> Add
        (
            [SessionInject] ApiParameter<ICluster> cluster,
			[ParamSet("Explicit")]
            ApiParameter<string> machineName,
			[ParamSet("Explicit")]
            ApiParameter<string> serviceName,
            ApiParameter<string> tempDirectory,
            ApiParameter<int?> monitorDatabaseID = null
        )
        {
            ApiReturn<Api.Configuration.ServiceEndpoint> rtn = new ApiReturn<Api.Configuration.ServiceEndpoint>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var machineNamePtr = machineName.GetApiParameterValue();
                var serviceNamePtr = serviceName.GetApiParameterValue();
                var tempDirectoryPtr = tempDirectory.GetApiParameterValue();
                var monitorDatabaseIDPtr = monitorDatabaseID.GetApiParameterValue(default(int?));

                if (clusterPtr == null)
                    rtn.AddError(new ArgumentNullException("cluster"));

                // This early return keeps the code below from dereferencing a null cluster.
                if (rtn.HasErrors())
                    return rtn;

                ServiceEndpoint endpoint = new ServiceEndpoint(clusterPtr.CoreDB, machineNamePtr, serviceNamePtr);
				endpoint.TempDirectory = tempDirectoryPtr;
                // The monitor database is assigned only when the caller supplies one, so otherwise
                // the value set by the constructor stays.
                if(monitorDatabaseIDPtr.HasValue)
                    endpoint.MonitorDatabaseID = monitorDatabaseIDPtr.Value;
                endpoint.AddToDB();
                clusterPtr.ServiceEndpoints.Add(endpoint);
                rtn.Payload = (Api.Configuration.ServiceEndpoint)endpoint;
            }
            catch (Exception e)
            {
                rtn.AddError(e);
            }
            return rtn;
        }
        /// <summary>
        /// Returns every endpoint in the cluster that passes all three filters. A filter is skipped
        /// when its value is unset, so with only machineName "HOST1" given, every endpoint on HOST1
        /// comes back. When nothing matches, the result is an empty array, not an error.
        /// </summary>
        [ApiMethod(Verb = "Get", Noun = "ServiceEndpoint")]
        [DefaultParamSet(ParamSet="None")]
        public static ApiReturn<Api.Configuration.ServiceEndpoint[]> Get([SessionInject] ApiParameter<ICluster> cluster, ApiParameter<int> serviceEndpointId, ApiParameter<string> machineName, ApiParameter<string> serviceName)
        {
            ApiReturn<Api.Configuration.ServiceEndpoint[]> rtn = new ApiReturn<Api.Configuration.ServiceEndpoint[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                // Casting to int? lets the id be tested by IntNullZero and compared to endpoint
                // IDs with lifted equality.
                var serviceEndpointIdPtr = (int?)serviceEndpointId.GetApiParameterValue();
                var machineNamePtr = machineName.GetApiParameterValue();
                var serviceNamePtr = serviceName.GetApiParameterValue();

                if (clusterPtr == null)
                    rtn.AddError(new ArgumentNullException("cluster"));

                if (rtn.HasErrors())
                    return rtn;

                List<Api.Configuration.ServiceEndpoint> arrayPayload = new List<Api.Configuration.ServiceEndpoint>();
                // Name filters drop out when their value is null, empty or whitespace; otherwise
                // the name must match exactly.
                foreach(ServiceEndpoint endpoint in clusterPtr.ServiceEndpoints.Where(w => (serviceEndpointIdPtr.IntNullZero() || w.ID == serviceEndpointIdPtr) && (string.IsNullOrWhiteSpace(machineNamePtr) || w.MachineName == machineNamePtr) && (string.IsNullOrWhiteSpace(serviceNamePtr) || w.ServiceName == serviceNamePtr) ))
                    arrayPayload.Add((Api.Configuration.ServiceEndpoint)endpoint);
                rtn.Payload = arrayPayload.ToArray();
            }
            catch (Exception e)
            {
                rtn.AddError(e);
            }
            return rtn;
        }

        /// <summary>
        /// Updates an existing endpoint that is found either from a passed-in API object or from an
        /// id.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "ServiceEndpoint")]
        public static ApiReturn<Api.Configuration.ServiceEndpoint> Set
        (
            [SessionInject] ApiParameter<ICluster> cluster,
			[Pipeline]				
			[ParamSet("ByObject")]
			ApiParameter<Api.Configuration.ServiceEndpoint> serviceEndpoint = null,
			[ParamSet("ById")]
			ApiParameter<int?> serviceEndpointId = null,
            ApiParameter<string> machineName = null,            
            ApiParameter<string> serviceName = null,
            ApiParameter<string> tempDirectory = null,
            ApiParameter<int?> monitorDatabaseID = null
        )
        {
            ApiReturn<Api.Configuration.ServiceEndpoint> rtn = new ApiReturn<Api.Configuration.ServiceEndpoint>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var serviceEndpointPtr = serviceEndpoint.GetApiParameterValue();
				var serviceEndpointIdPtr = serviceEndpointId.GetApiParameterValue(default(int?));
                var machineNamePtr = machineName.GetApiParameterValue();
                var serviceNamePtr = serviceName.GetApiParameterValue();
                var tempDirectoryPtr = tempDirectory.GetApiParameterValue();
                var monitorDatabaseIDPtr = monitorDatabaseID.GetApiParameterValue();

                if (clusterPtr == null)
                    rtn.AddError(new ArgumentNullException("cluster"));

				// When neither the object nor the id is given, both are reported so the caller
				// sees that either one would do.
				if (serviceEndpointPtr == null && !serviceEndpointIdPtr.HasValue) 
				{
					rtn.AddError (new ArgumentNullException ("serviceEndpoint"));
					rtn.AddError (new ArgumentNullException ("serviceEndpointId"));
				}

                if (rtn.HasErrors())
                    return rtn;

				// When both are supplied, the object's Id takes precedence over serviceEndpointId.
				serviceEndpointIdPtr = serviceEndpointPtr != null ? serviceEndpointPtr.Id : serviceEndpointIdPtr;
                // The null check means a null id matches nothing. SingleOrDefault throws if two
                // endpoints share an ID, and that exception is returned through the catch below.
                ServiceEndpoint endpoint = clusterPtr.ServiceEndpoints.SingleOrDefault(se => se.ID == serviceEndpointIdPtr && serviceEndpointIdPtr != null) as ServiceEndpoint;
                if(endpoint == null)
                {
                    rtn.AddError(new Exception(string.Format("Service Endpoint not found for Id: {0}", serviceEndpointIdPtr)));
                    return rtn;
                }
                // With only an id given, the endpoint's current values serve as the base object
                // for the property updates below.
                if(serviceEndpointPtr == null)
					serviceEndpointPtr = (Api.Configuration.ServiceEndpoint)endpoint;

                // Each property is set in memory from what SetHelper yields for the base value and
                // the matching parameter. UpdateInDB then writes them all at once.
                endpoint.SetProperty("MachineName", serviceEndpointPtr.MachineName.SetHelper(machineNamePtr));
                endpoint.SetProperty("ServiceName", serviceEndpointPtr.ServiceName.SetHelper(serviceNamePtr));
                endpoint.SetProperty("TempDirectory", serviceEndpointPtr.TempDirectory.SetHelper(tempDirectoryPtr));
                endpoint.SetProperty("MonitorDatabaseID", serviceEndpointPtr.MonitorDatabaseID.SetHelper(monitorDatabaseIDPtr));
                endpoint.UpdateInDB();
                if(serviceEndpointPtr != null)
                    Api.Configuration.ServiceEndpoint.Replace(endpoint, serviceEndpointPtr);
                rtn.Payload = (Api.Configuration.ServiceEndpoint)endpoint;
            }
            catch (Exception e)
            {
                rtn.AddError(e);
            }
            return rtn;
        }

        /// <summary>
        /// Removes an endpoint picked either by object or by service and machine name.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "ServiceEndpoint")]
        public static ApiReturn<Api.Configuration.ServiceEndpoint> Remove
        (
            [SessionInject] ApiParameter<ICluster> cluster,
            [ParamSet("ServiceEndpoint")]
            ApiParameter<Api.Configuration.ServiceEndpoint> serviceEndpoint = null,
            [ParamSet("ServiceName")]
            ApiParameter<string> serviceName = null,
            [ParamSet("ServiceName")]
            ApiParameter<string> machineName = null
         )
        {
            ApiReturn<Api.Configuration.ServiceEndpoint> rtn = new ApiReturn<Api.Configuration.ServiceEndpoint>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var serviceEndpointPtr = serviceEndpoint.GetApiParameterValue();
                var serviceNamePtr = serviceName.GetApiParameterValue();
                var machineNamePtr = machineName.GetApiParameterValue();

                if (clusterPtr == null)
                    rtn.AddError(new ArgumentNullException("cluster"));

                if (rtn.HasErrors())
                    return rtn;

                // Single throws when no endpoint, or more than one, has this service and machine
                // name; the catch turns that into an error.
                if (serviceEndpointPtr == null)
                    serviceEndpointPtr = (Api.Configuration.ServiceEndpoint)(clusterPtr.ServiceEndpoints.Single(se => se.ServiceName.Equals(serviceNamePtr) && se.MachineName.Equals(machineNamePtr)) as ServiceEndpoint);

                // The endpoint is looked up again by Id in the cluster, so a passed-in object with
                // an Id the cluster lacks yields a not-found error.
                ServiceEndpoint endpoint = clusterPtr.ServiceEndpoints.SingleOrDefault(se => se.ID == serviceEndpointPtr.Id) as ServiceEndpoint;
                if(endpoint == null)
                {
                    rtn.AddError(new Exception(string.Format("Service Endpoint not found for Id: {0}", serviceEndpointPtr.Id)));
                    return rtn;
                }
                // The database row is deleted before the endpoint leaves the collection, and the
                // removed endpoint is returned as the payload.
                endpoint.RemoveFromDB();
                clusterPtr.ServiceEndpoints.Remove(endpoint);
                rtn.Payload = (Api.Configuration.ServiceEndpoint)endpoint;
            }
            catch (Exception e)
            {
                rtn.AddError(e);
            }
            return rtn;
        }

		/// <summary>
		/// Unlike the other methods, this one has no try block, so lookup failures and exceptions
		/// reach the caller instead of being added to the return.
		/// </summary>
		[ApiMethod(Verb = "Sync", Noun = "ServiceEndpoint")]
		public static ApiReturn Sync([SessionInject] ApiParameter<ICluster> cluster, 
			[Required]
			[Pipeline]				
			[ParamSet("ByObject")]
			ApiParameter<Api.Configuration.ServiceEndpoint> endpoint = null,
			[Required]
			[ParamSet("ById")]
			ApiParameter<int> serviceEndpoitnId = null) 
		{
			ApiReturn rtn = new ApiReturn();

			// Without an object, the endpoint is resolved by id through Get, taking the first
			// match.
			if (endpoint == null && serviceEndpoitnId != null)
				endpoint = Get (cluster, serviceEndpoitnId.Payload, null, null).Payload.FirstOrDefault();

			// A missing endpoint is thrown as an exception instead of being added as an error.
			if (endpoint == null || endpoint.Payload == null)
				throw new Exception ("Endpoint not found");

			// The directive is addressed as machine and service joined by a colon, for example
			// "HOST1:CaptureSvc". The cast fails if the session's cluster is not a Cluster.
			SystemDirectiveLogic.Add ((Cluster)cluster.Payload, string.Format("{0}:{1}",endpoint.Payload.MachineName, endpoint.Payload.ServiceName), "refreshserviceendpointconfig", "", "", false, "");

			// On success the return carries no payload and no errors.
			return rtn;
		}
    }
}
