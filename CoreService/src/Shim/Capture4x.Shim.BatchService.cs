/*
 * Answers a SOAP batch service contract with operations that report success without reading or
 * storing batch data. The constructor reads a cluster configuration, cached in a static field
 * shared by every instance of the class. From it, the constructor picks the endpoint entry whose
 * machine name matches the local machine and keeps that entry's temp directory as the upload root.
 * Only UpdateMovedBatch uses that root, combining it with the branch and batch names.
 */
using Capture.Core.Data;
using Capture.Core.Data.Access;
using Capture.Core.Data.Configuration;

using Capture.Core.Utility;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Tracing;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.ServiceModel;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;

using D = EVVIVO.Logging.Multicast;
using EVVIVO.Logging.Multicast;
using EVVIVO.Logging.Multicast.Contracts;
using Capture.Core.Data.Contracts.Access;


namespace CoreService.Shim
{
    /// <summary>
    /// Impersonates Capture4X BatchService
    /// </summary>
    [ServiceContract(Namespace = "http://alvador.com/BatchService/2006/12")]
    public partial class Capture4xShimBatchService : IBatchServiceSoap
    {
        /// <summary>
        /// The lock guards rebuilding the shared cached cluster when it is missing or expired, for
        /// every instance of this class.
        /// </summary>
        private static object _clusterLock = new object();
        private static Cluster _cluster;

        public Capture4xShimBatchService()
        {
            // First throws InvalidOperationException when no endpoint's machine name matches this
            // host, compared case-insensitively. In that case no service instance can be created
            // on an unconfigured machine.
            var serviceEndpointSettings = Cluster.ServiceEndpoints
                .First(w => w.MachineName.Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase));
            _uploadPath = serviceEndpointSettings.TempDirectory;
        }

        private Cluster Cluster
        {
            get
            {
                // Checked once without the lock to keep the common path cheap, and again inside
                // it, so concurrent callers that find an expired cluster build only one
                // replacement.
                if (_cluster == null || _cluster.IsExpired)
			    {
				    lock (_clusterLock)
				    {
					    if (_cluster == null || _cluster.IsExpired)
					    {
						    _cluster = new Cluster(new CoreDB(Sql.GetCoreConnectionString()));
					    }
				    }
                }

                return _cluster;
            }
        }

        private string _uploadPath;

        #region IBatchServiceSoap

        [OperationContract(Action = "http://alvador.com/BatchService/2006/12/InsertRemoteBatch")]
        public bool InsertRemoteBatch(string batchName, string[] docList)
        {
            // Returns true whatever batchName and docList hold.
            return true;
        }

        [OperationContract(Action = "http://alvador.com/BatchService/2006/12/UpdateMovedBatch")]
        public bool UpdateMovedBatch(string branchName, string batchName)
        {
            bool r = false;

            try
            {
                // Path.Combine throws on a null name, and on .NET Framework on invalid path
                // characters. The catch turns that into false; otherwise the method returns true.
                string path = Path.Combine(_uploadPath, branchName);
                path = Path.Combine(path, batchName);
                r = true;
            }
            catch (Exception)
            {
                r = false;
            }

            return r;
        }

        [OperationContract(Action = "http://alvador.com/BatchService/2006/12/InsertLocalBatch")]
        public bool InsertLocalBatch(string cachePath, string batchName, string[] docList)
        {
            return true;
        }
        #endregion IBatchServiceSoap

        #region individual soap APIs

        public bool IsAvailable()
        {
            return true;
        }

        #endregion
    }
}
