/*
 * Receives a file over SOAP in sequential chunks and appends each chunk to a file under the local
 * endpoint's temp directory. The constructor resolves that directory from a cluster configuration
 * cached in a static field with its own lock, separate from the batch service's cache. AppendChunk
 * maps the client's file name through GetUploadFilePath, which refuses paths outside the upload
 * root. It then requires each chunk's offset to equal the current file length, so chunks must
 * arrive in order starting at offset zero.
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
    /// Impersonates Capture4X MTOM protocol
    /// </summary>
    [ServiceContract(Namespace = "http://alvador.com/MTOM/2006/12")]
    public partial class Capture4xShimMTOM : IMTOMSoap
    {
        private string _uploadPath;

        private static Cluster _cluster;

        private static object _clusterLock = new object();

        public Capture4xShimMTOM()
        {
            // Throws InvalidOperationException if no endpoint is configured for this machine name,
            // so construction fails before any chunk is accepted.
            var serviceEndpointSettings = Cluster.ServiceEndpoints
                .First(w => w.MachineName.Equals(Environment.MachineName, StringComparison.InvariantCultureIgnoreCase));

            _uploadPath = serviceEndpointSettings.TempDirectory;
        }

        private Cluster Cluster
        {
            get
            {
                // Double-checked: only one thread rebuilds an expired or missing cluster, while
                // later callers reuse the cached instance.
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

        [OperationContract(Action = "http://alvador.com/MTOM/2006/12/Ping")]
        public void Ping()
        {
            // not used... just for heartbeat
        }

        [OperationContract(Action = "http://alvador.com/MTOM/2006/12/AppendChunk")]
        public void AppendChunk(string FileName, byte[] buffer, long Offset, int BytesRead)
        {
            var path = GetUploadFilePath(FileName);
            var dir = Path.GetDirectoryName(path);

            // CreateDirectory also builds any missing parent folders, so nested names inside the
            // upload root work on first use.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // An offset of zero starts the file over, because File.Create truncates an existing
            // file. A missing file with a nonzero offset is created empty and then fails the
            // length check.
            if (!File.Exists(path) || File.Exists(path) && Offset == 0)
            {
                File.Create(path).Close();
            }

            var fileSize = new FileInfo(path).Length;

            // Example: after two 4096-byte chunks at offsets 0 and 4096 the file holds 8192 bytes.
            // A chunk at 8192 is appended, while a repeated chunk at 4096 or a skipped one at
            // 12288 throws.
            if (fileSize != Offset)
            {
                throw new Exception(string.Format("Transfer Corrupted The file size is {0}, expected {1} bytes", fileSize, Offset));
            }
            else
            {
                using (var fs = new FileStream(path, FileMode.Append))
                {
                    // Writes only the first BytesRead bytes of buffer; FileStream.Write throws if
                    // BytesRead exceeds the buffer length.
                    fs.Write(buffer, 0, BytesRead);
                }
            }
            
        }

        private string GetUploadFilePath(string fileName)
        {
            // An empty upload root falls back to the process's current directory.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(_uploadPath) ? "." : _uploadPath);
            // GetFullPath resolves '..' segments, and Combine returns fileName unchanged when it
            // is rooted, so both kinds of escape surface in the check below.
            var path = Path.GetFullPath(Path.Combine(basePath, fileName));
            var basePrefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;

            if (!path.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name must refer to a location inside the upload folder.", "FileName");
            }

            return path;
        }
    }
}
