/*
 * Defines three serializable command request messages that callers build and handle as
 * ICommandRequest values. Each type sets its command kind in a private field initialized to one
 * CommandName member. That kind is reachable only through the explicit ICommandRequest.Command
 * property, so code holding just the interface can read which request it has. Constructors copy
 * each argument straight into public fields with no validation or defaults. The two update
 * requests share endpoint, install, database and service-account fields and differ only in an
 * extra pair of access credentials.
 */
using System;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts;
using CoreServiceTypes;
using Capture.Core.Utility;
using EVVIVO.Logging.Multicast;
using EVVIVO.Logging.Multicast.Contracts;
using System.Resources;

namespace CoreService
{
    #region WCF

    #region StopServiceEndpointSpecificEndpointCommandRequest

    /// <summary>
    /// KnownType names this class itself, registering it with the data contract serializer
    /// alongside the Serializable marking.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.KnownType(typeof(StopServiceEndpointSpecificEndpointCommandRequest))]
    public class StopServiceEndpointSpecificEndpointCommandRequest : ICommandRequest
    {
        public string MachineName;
        public string ServiceName;

        /// <summary>
        /// Explicit implementation hides Command from the class's public surface; the setter can
        /// overwrite the kind that the field initializer supplies.
        /// </summary>
        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        /// <summary>
        /// Field initializers run before the constructor body, so every new instance starts with
        /// this command regardless of constructor arguments.
        /// </summary>
        private CommandName _command = CommandName.StopServiceEndpointSpecificEndpoint;


        /// <summary>
        /// Both values are stored as given, including null or empty strings.
        /// </summary>
        public StopServiceEndpointSpecificEndpointCommandRequest(string machineName, string serviceName)
        {
            MachineName = machineName;
            ServiceName = serviceName;
        }
    }

    #endregion

    #region serviceendpointexplicitcredentialscommand",

    [Serializable]
    [System.Runtime.Serialization.KnownType(typeof(UpdateServiceEndpointExplicitCredentialsCommandRequest))]
    public class UpdateServiceEndpointExplicitCredentialsCommandRequest : ICommandRequest
    {
        public ServiceEndpoint Endpoint;
        public string InstallLocation;
        public string DatabaseName;
        public string Server;
        public string Instance;

        public string ServiceUserName;
        public string ServicePassword;
        /// <summary>
        /// A null Port stays null; nothing in this type substitutes a default port.
        /// </summary>
        public int? Port;
        /// <summary>
        /// This access pair is the only data this request carries beyond
        /// UpdateServiceEndpointCredentialObjectCommandRequest.
        /// </summary>
        public string AccessUserName;
        public string AccessPassword;
        public string DbPostPendString;

        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UpdateServiceEndpointExplicitCredentials;

        public UpdateServiceEndpointExplicitCredentialsCommandRequest(ServiceEndpoint endpoint, string installLocation, string databaseName, string server, string instance, string serviceUserName, string servicePassword, int? port, string accessUserName, string accessPassword, string dbPostPendString)
        {
            Endpoint = endpoint;
            InstallLocation = installLocation;
            DatabaseName = databaseName;
            Server = server;
            Instance = instance;
            ServiceUserName = serviceUserName;
            ServicePassword = servicePassword;
            Port = port;
            AccessUserName = accessUserName;
            AccessPassword = accessPassword;
            DbPostPendString = dbPostPendString;
        }
    }

    #endregion

    #region UpdateServiceEndpointCredentialObjectCommandRequest",

    /// <summary>
    /// Same shape as the explicit-credentials request without AccessUserName and AccessPassword,
    /// and tagged with a different CommandName.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.KnownType(typeof(UpdateServiceEndpointCredentialObjectCommandRequest))]
    public class UpdateServiceEndpointCredentialObjectCommandRequest : ICommandRequest
    {
        public ServiceEndpoint Endpoint;
        public string InstallLocation;
        public string DatabaseName;
        public string Server;
        public string Instance;

        public string ServiceUserName;
        public string ServicePassword;
        public int? Port;
        public string DbPostPendString;

        CommandName ICommandRequest.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UpdateServiceEndpointCredentialObject;

        /// <summary>
        /// Parameter order matches the explicit-credentials constructor with the access pair
        /// removed, so swapping string arguments is not caught at compile time.
        /// </summary>
        public UpdateServiceEndpointCredentialObjectCommandRequest(ServiceEndpoint endpoint, string installLocation, string databaseName, string server, string instance, string serviceUserName, string servicePassword, int? port, string dbPostPendString)
        {
            Endpoint = endpoint;
            InstallLocation = installLocation;
            DatabaseName = databaseName;
            Server = server;
            Instance = instance;
            ServiceUserName = serviceUserName;
            ServicePassword = servicePassword;
            Port = port;
            DbPostPendString = dbPostPendString; 
        }
    }

    #endregion

    #endregion
}
