/*
 * WCF service that receives batch files in chunks and appends each chunk to a file in this
 * machine's temp directory. On the final chunk it checks an MD5 hash and then imports the file as
 * a batch. One instance serves all calls concurrently, so the cluster and machine name are cached
 * in static fields guarded by locks. The constructor finds this machine's endpoint in the cluster
 * to get the upload directory. UploadBatch returns the file name in AppendName, which later chunks
 * use to reach the same file, and it reports failures on the response instead of throwing them.
 */
namespace CoreService {
    using Capture.Core.Data;
    using Capture.Core.Data.Access;
    using Capture.Core.Data.Configuration;
    using Capture.Core.Data.Contracts.Access;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Import;
    using EVVIVO.Logging.Multicast;
    using EVVIVO.Logging.Multicast.Contracts;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Collections.Concurrent;
    using System.Security.Cryptography;
    using System.Threading;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, AddressFilterMode = AddressFilterMode.Any)]
    public class CoreServiceMTOM : ICoreServiceMTOM
    {
        private string _uploadPath;
        private const string UploadExtension = ".klup";

        private static Cluster _cluster;
        private static object _clusterLock = new object();

        private static object _machineNameLock = new object();
        private static volatile string _machineName = null;
        internal string _MachineName 
        { 
            get
            {
                // Looks up the fully qualified machine name on first use and caches it in the
                // static field, so later reads skip both the lookup and the lock.
                if (_machineName == null )
                {
                    lock( _machineNameLock )
                    {
                        _machineName = Capture.Core.Utility.Machine.GetFQMachine();
                    }
                }
                return _machineName;
               
            }
        }

        /// <summary>
        /// These settings are parsed from the application config each time an instance is created.
        /// A missing or non-numeric value makes Int32.Parse throw during construction.
        /// </summary>
        private Int32 _bufferSize = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["MTOMBuffer"]);

        /// <summary>
        /// _retryCount is the number of extra open attempts after the first failure, and
        /// _retrySleep is the pause in milliseconds between them. For example, 3 and 500 give up to
        /// four attempts with three sleeps, about 1.5 seconds in all.
        /// </summary>
        private Int32 _retryCount   = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["FileHandleRetryCount"]);
        private Int32 _retrySleep   = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["FileHandleRetrySleepMilliseconds"]);

        public CoreServiceMTOM()
            : base()
        {
            // First throws InvalidOperationException if no cluster endpoint matches this machine's
            // name, compared ignoring case. In that case the service instance cannot be created.
            IServiceEndpoint endpoint = Cluster.ServiceEndpoints.First(w => w.MachineName.Equals(_MachineName, StringComparison.InvariantCultureIgnoreCase));
            _uploadPath = endpoint.TempDirectory;
        }

        /// <summary>
        /// Rebuilds the cluster from the core database when none exists or the cached one reports
        /// IsExpired. The second check inside the lock stops threads that were waiting on it from
        /// building the cluster again.
        /// </summary>
        private Cluster Cluster
        {
            get
            {
                if (_cluster == null || _cluster.IsExpired)
                {
                    lock (_clusterLock)
                    {
                        if (_cluster == null || _cluster.IsExpired)
                        {
                            _cluster = new Cluster(new CoreDB(Sql.GetCoreConnectionString()), null, false);
                        }
                    }
                }

                return _cluster;
            }
        }

        public void Ping()
        {
        }

        /// <summary>
        /// Appends one chunk to an upload file. When CompletesUpload is set, it hashes the whole
        /// file, compares the result with uploadRequest.MD5, and imports and deletes the file only
        /// when they match. A call with no AppendName starts a new file named machine_guid.klup,
        /// and later calls name that file.
        /// </summary>
        public BatchUploadResponse UploadBatch(BatchUploadRequest uploadRequest)
        {
            BatchUploadResponse result = new BatchUploadResponse();
            bool allowImport = false;

            // A fresh guid is made on every call. It names the file only for a new upload, but it
            // is passed to CS5Batch.Import on every completing call.
            Guid batchUploadGuid = Guid.NewGuid();

            FileStream fileStream = null;
            string filePath = "";

            try
            {
                if (String.IsNullOrEmpty(uploadRequest.AppendName))
                {
                    // it's a new batch
                    filePath = Path.Combine(_uploadPath, String.Format("{0}_{1}{2}", _MachineName, batchUploadGuid, UploadExtension));
                }
                else
                {
                    // it's a not a new batch
                    filePath = Path.Combine(_uploadPath, String.Format("{0}", uploadRequest.AppendName));
                    // Resolves the combined path and rejects it unless it lies under the upload
                    // directory. Path.Combine returns an absolute AppendName unchanged, and a
                    // value like "..\\x.klup" climbs out of the directory, so both fail this
                    // check.
                    if (!IsWithinDirectory(filePath, _uploadPath))
                    {
                        throw new ArgumentException("Invalid append name.");
                    }
                }
                FileInfo file = new FileInfo(filePath);
                // The bare file name, without its directory, is what the client must send back as
                // AppendName for the next chunk.
                result.AppendName = file.Name;  // ensure the compliment knows the file we're writing to

                int retryCount = _retryCount;
                // Keeps trying to open the file until it succeeds or the retries run out. If it
                // gives up, fileStream stays null and the else branch below throws.
                while (fileStream == null)
                {
                    try
                    {
                        fileStream = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    }
                    catch (System.Exception)
                    {
                        if (retryCount == 0)
                        {
                            break;
                        }

                        retryCount = retryCount - 1;

                        System.Threading.Thread.Sleep(_retrySleep);
                    }
                }

                if (fileStream != null)
                {
                    // get to the end of the file and write these bytes...
                    fileStream.Position = fileStream.Length;
                    // OpenOrCreate keeps any existing bytes, and the position has been moved to
                    // the end, so this write appends the chunk. A null UploadBytes throws here and
                    // is reported by the catch below.
                    fileStream.Write(uploadRequest.UploadBytes, 0, uploadRequest.UploadBytes.Length);

                    if (uploadRequest.CompletesUpload)
                    {
                        // Rewinds so that ComputeHash reads the whole file, including chunks
                        // written by earlier calls, and not only the bytes just written.
                        fileStream.Position = 0;

                        // check the md5 hash of the file
                        using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create("MD5"))
                        {
                            // Compared as an exact, case-sensitive Base64 string, so the client
                            // must send the digest in the same Base64 form that CheckFileHash
                            // returns.
                            if (Convert.ToBase64String(md5.ComputeHash(fileStream)) != uploadRequest.MD5)
                            {
                                // MD5s don't match... error out
                                result.Success = false;
                                result.Exception = "MD5 hash match failed.";
                            }
                            else
                            {
                                allowImport = true;
                            }
                        }

                        fileStream.Close();
                        fileStream.Dispose();

                        if (allowImport)
                        {
                            Guid primaryBatchIdUploaded = Guid.Empty;
                            // Makes sure cache databases and cache paths are loaded before the
                            // import. It throws if they are still missing, and that exception is
                            // turned into a failed response by the catch below.
                            ConfirmClusterConfiguration();
                            CS5Batch.Import(out primaryBatchIdUploaded, Cluster, filePath, batchUploadGuid, false, null, null);

                            // The file is deleted only after Import returns. If Import throws, the
                            // file stays in the upload directory.
                            Capture.Core.Utility.FileSystem.DeleteFileRetry(filePath, 0, 0);
                        }
                        else
                        {
                            fileStream.Close();
                            fileStream.Dispose();
                        }
                    }
                    else
                    {
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                }
                else
                {
                    // Reached when every open attempt failed. The catch below turns this into a
                    // response with Success false.
                    throw new Exception("Could not create output stream");
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including a rejected AppendName or a failed import, becomes
                // Success false with the full exception text. The stream is closed so the file is
                // not left open.
                result.Success = false;
                result.Exception = ex.ToString();

                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }

            return result;
        }

        private static bool IsWithinDirectory(string path, string directory)
        {
            string fullDirectory = Path.GetFullPath(String.IsNullOrEmpty(directory) ? "." : directory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullDirectory, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reloads the cluster definitions only when cache databases or cache paths are missing. It
        /// throws ArgumentException if a reload still leaves either one empty. When both are
        /// present it returns without touching the cluster.
        /// </summary>
        private void ConfirmClusterConfiguration()
        {
            // if either cache database or cache path are empty
            // force a load of the definitions.
            // NEVER EVER load definitions when the import is in progress
            if (Cluster.CacheDatabases == null || Cluster.CacheDatabases.Count == 0 ||
                Cluster.CachePaths == null || Cluster.CachePaths.Count == 0)
            {
                Cluster.ReloadEverything();
            }
            else
            {
                // nothing to do... config ok
                return;
            }

            // somehow cluster is already defined, or we have reload and not see CDB/CP... so error out
            if (Cluster.CacheDatabases == null || Cluster.CacheDatabases.Count == 0)
            {
                throw new System.ArgumentException("No cache database found.  Can not upload a Batch.");
            }
            if (Cluster.CachePaths == null || Cluster.CachePaths.Count == 0)
            {
                throw new System.ArgumentException("No cache path found.  Can not upload a Batch.");
            }
        }

        /// <summary>
        /// Adds the .klup extension to FileName, opens that path as given, and returns the file's
        /// MD5 as a Base64 string, the same form UploadBatch compares against.
        /// </summary>
        public string CheckFileHash(string FileName)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                using (FileStream inFile = Capture.Core.Utility.FileSystem.OpenFileStreamRetry(FileName + UploadExtension, FileMode.Open, FileAccess.Read, 0, 0))
                {
                    return Convert.ToBase64String(md5.ComputeHash(inFile));
                }
            }
        }
    }
}
