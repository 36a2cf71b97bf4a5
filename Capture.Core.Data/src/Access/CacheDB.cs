/*
 * Stores and reads batch work items in the cache database through stored procedures. Save turns a
 * batch into data-contract XML with one shared serializer and passes it along with the batch's
 * name and version. GetBatches reads that XML back row by row and converts each result for the
 * given cluster, so both methods must keep using the same Batch contract. The connection string
 * comes either straight from the caller or from a cache database description through Sql.Connect.
 * The remaining calls each open a short-lived Executor through GetExecutor.
 */
namespace Capture.Core.Data.Access
{
    using Capture.Core.Data.Api.WorkItems;
    using Capture.Core.Data.Configuration;
    using Capture.Core.Data.Contracts.Access;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.WorkItems;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using MySqlConnector;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;

    [DataContract(IsReference = true)]
    public class CacheDB : Sql, ICacheDB
    {
        /// <summary>
        /// Shared batch serializer, created once under a lock.
        /// </summary>
        static DataContractSerializer _serializerBatch = null;
        static Object _serializerLock = new Object();

        /// <summary>
        /// Double-checked lock: the outer null test skips locking once the serializer exists, and
        /// the inner test stops two threads that both saw null from each creating one.
        /// </summary>
        DataContractSerializer SerializerBatch
        {
            get
            {
                if (_serializerBatch == null)
                {
                    lock (_serializerLock)
                    {
                        if (_serializerBatch == null)
                        {
                            _serializerBatch = new DataContractSerializer(typeof(Batch));
                        }
                    }
                }
                return _serializerBatch;
            }
        }

        /// <summary>
        /// The string is kept as given; if it is null, the inherited ConnectionString falls back to
        /// the application settings on first use.
        /// </summary>
        public CacheDB(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Builds the connection string from the cache database's server, instance, name, port and
        /// credentials; see Sql.Connect.
        /// </summary>
        public CacheDB(CacheDatabase cacheDB)
        {
            Connect(cacheDB);
        }

        /// <summary>
        /// Get a batch structure from the database, will internally reconstruct all documents and pages.
        /// </summary>
        /// <param name="cluster">Cluster batch is associated with, be it Imaging, Capture or a custom cluster.</param>
        /// <param name="batchID">The batch id to query on.</param>
        /// <param name="coreDb">The core db to search on and then to deferrence documents when only id is required.</param>
        /// <param name="cacheDatabase">The local cache db to deferrence the cache directory path.</param>
        /// <param name="cachePath">The cache path to deferrence the local cache file path.</param>
        public IEnumerable<IBatch> GetBatches(ICluster cluster, Guid batchID, ICoreDB coreDb, ICacheDatabase cacheDatabase, ICachePath cachePath, bool allVersions = false, int? version = null)
        {
            List<IBatch> lstBatches = new List<IBatch>();
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                using (MySqlCommand cmd = new MySqlCommand("GetBatch", conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("BatchID", batchID);
                    cmd.Parameters.AddWithValue("AllVersions", allVersions);
                    cmd.Parameters.AddWithValue("Version", version);
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        // Every row returned by the procedure becomes one entry, so no rows gives
                        // an empty list, and callers must not assume exactly one batch per id.
                        while (dr.Read())
                        {
                            string xml = dr["Structure"].ToString();
                            Batch batch = null;
                            XmlReader reader = System.Xml.XmlReader.Create(new StringReader(xml));
                            // The serializer parses the XML that Save wrote with this same
                            // DataContractSerializer, so the two stay compatible only while both
                            // use the Batch type.
                            batch = (Batch)SerializerBatch.ReadObject(reader);
                                
                            lstBatches.Add(Batch.ConvertToIBatch( cluster,batch));
                        }
                    }
                    conn.Close();
                }
            }
            return lstBatches;
        }

        /// <summary>
        /// Reconstruct a document from the cache.
        /// </summary>
        /// <param name="documentID">Document identifier.</param>
        /// <returns>IDocument object.</returns>
        public IDocument GetDocument(Guid documentID)
        {
            return null;
        }

        /// <summary>
        /// Save Work Item to Database.
        /// </summary>
        /// <param name="workItem">The work item to save into database.</param>
        public void Save(IWorkItem workItem)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                using (MySqlCommand cmd = new MySqlCommand("SaveWorkItem", conn))
                {
                    cmd.Connection.Open();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("Id", workItem.GUID);
                    // Only batches carry a structure and a version; any other work item is saved
                    // with just its id, an empty name and its type.
                    if (workItem is IBatch)
                    {
                        IBatch batch = ((IBatch)workItem);
                        cmd.Parameters.AddWithValue("Name", batch.Name);
                        StringWriter sw = new StringWriter();
                        XmlWriter writer = System.Xml.XmlWriter.Create(sw);
                        // A concrete Batch is built from the interface because the shared
                        // serializer is created for typeof(Batch) and expects that type.
                        Batch batch2 = new Batch(batch);
                        SerializerBatch.WriteObject(writer, batch2);
                        // Flush pushes the writer's buffered XML into the StringWriter; without
                        // it, sw.ToString() could return a partial or empty document.
                        writer.Flush();
                        cmd.Parameters.AddWithValue("Structure", sw.ToString());
						cmd.Parameters.AddWithValue("Version", batch.Version);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("Name", "");
                    }
                    // The work item type is sent as a byte, so its numeric value must lie between
                    // 0 and 255 to arrive unchanged.
                    cmd.Parameters.AddWithValue("ItemType", (byte)workItem.WorkItemType);

                    // The procedure is run through a reader that is closed at once; no rows are
                    // read from it.
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        dr.Close();
                    }
                    conn.Close();
                }
            }
        }

        public void DeleteBatch(Guid guid, int? version = null)
        {
            using (IExecutor exec = GetExecutor("DeleteBatch"))
            {
                exec.AddParameter("BatchID", guid);
                exec.AddParameter("Version", version);
                exec.ExecuteNonQuery();
                exec.Dispose();
            }
        }

        public string[] GetBatchDocumentFilePaths(Guid guid)
        {            
            List<string> list = new List<string>();
            // The rows are read to the end inside the using block, before the executor disposes
            // the connection the reader depends on.
            using (IExecutor exec = GetExecutor("GetBatchDocumentPaths"))
            {
                exec.AddParameter("BatchID", guid);
                MySqlDataReader dr = exec.ExecuteReader();
                while (dr.Read())
                {
                    // The path column is cast directly, so a database null in it throws
                    // InvalidCastException; GetBatchFileLocations below uses ToString, which turns
                    // a null into an empty string instead.
                    list.Add((string) dr["path"]);
                }
            }
            return list.ToArray();
        }

        public void ResetCacheDatabase()
        {
            using (IExecutor exec = GetExecutor("ResetCacheDatabase"))
            {
                exec.ExecuteNonQuery();
            }
        }

		/// <summary>
		/// Looks files up by batch name rather than id; each row's Path value is added in the order
		/// the procedure returns it.
		/// </summary>
		public List<string> GetBatchFileLocations( string batchName)
		{
			List<string> results = new List<string>();
			using (IExecutor exec = GetExecutor("GetBatchFileLocations"))
			{
				exec.AddParameter("BatchName", batchName);
				using (MySqlDataReader dr = exec.ExecuteReader())
				{
					while (dr.Read())
					{
						results.Add(dr["Path"].ToString());
					}
				}
			}
			return results;
		}
    }
}
