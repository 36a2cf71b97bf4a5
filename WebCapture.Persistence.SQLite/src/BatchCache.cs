/*
 * Keeps capture batches as rows in a SQLite table keyed by batch name, with each batch's document
 * list and scan profile stored as JSON text. The constructor passes the create statement and three
 * column additions to SQLiteUtility.CreateSQLiteDatabase and keeps the connection string it
 * returns for every later call. Each method opens and disposes its own connection. Failures are
 * logged and turned into a partial or empty list, a blank Batch, or false instead of being thrown.
 * Purge deletes one row and then counts rows here and in a DocumentFiles table on the same
 * connection to decide whether to vacuum the file.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data.SQLite;
using Newtonsoft.Json;

using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;


namespace WebCapture.Persistence.SQLite
{
    public class BatchCache : IBatchCache
    {
        private readonly ILogger _logger;
        private readonly string _connectionString;
        /// <summary>
        /// Static, so one lock is shared by every BatchCache instance; it is only handed to
        /// database creation, and none of the query methods below acquire it.
        /// </summary>
        private static readonly ReaderWriterLockSlim DatabaseLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Status, StatusInformation and Profile are not created here; they come from
        /// GetSchemaChanges. COLLATE NOCASE on the key means "Batch1" and "BATCH1" are the same
        /// row, so storing one replaces the other.
        /// </summary>
        private const string sqlTableCreateCommand = @"CREATE TABLE IF NOT EXISTS {0} (
                                       [BatchName] TEXT PRIMARY KEY NOT NULL COLLATE NOCASE,                                       
                                       [Documents] TEXT,
                                       [CreationDate] TEXT
                                   );";
        private const string _tableName = "Batches";

        public BatchCache(IBatchSQLiteConfig config, ILogger logger)
        {
            _logger = logger;
            _connectionString = SQLiteUtility.CreateSQLiteDatabase(DatabaseLock, config.BatchRelativeFileName, _tableName, logger, sqlTableCreateCommand, GetSchemaChanges());
        }

        /// <summary>
        /// All three columns are required, because GetBatches selects them and Store writes them;
        /// without these additions both methods fail on older tables.
        /// </summary>
        private List<SchemaUpdateRequest> GetSchemaChanges()
        {
            return new List<SchemaUpdateRequest>()
            {
                new SchemaUpdateRequest()
                {
                    ColumnName = "Status", ColumnDataType = "TEXT", Type= SchemaUpdateType.Add, Version = 1
                },
                new SchemaUpdateRequest()
                {
                    ColumnName = "StatusInformation", ColumnDataType = "TEXT", Type= SchemaUpdateType.Add, Version = 1
                },
                new SchemaUpdateRequest()
                {
                    ColumnName = "Profile", ColumnDataType = "TEXT", Type = SchemaUpdateType.Add, Version =1
                }
            };
        }

        /// <summary>
        /// Rows are appended as they are read, so an error partway through returns the batches read
        /// so far rather than an empty list. A single bad row does not end the loop, because
        /// GetBatchFromReader catches its own errors.
        /// </summary>
        public List<Batch> GetBatches()
        {
            var result = new List<Batch>();
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    // The column order here fixes the ordinals 0 to 5 that GetBatchFromReader
                    // reads, so the two must change together.
                    using (var command = new SQLiteCommand("SELECT BatchName, Status, StatusInformation, Documents, Profile, CreationDate FROM Batches", connection))
                    {
                        connection.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                result.Add(GetBatchFromReader(reader));
                            }
                        }
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, getting batches ", ex);
            }
            return result;
        }

        /// <summary>
        /// A null or whitespace Status becomes InProgress; any other value goes through Enum.Parse,
        /// which is case-sensitive, so an unknown name throws. Any exception, including bad JSON in
        /// Documents or Profile, is logged and gives a Batch with default fields, so the caller's
        /// list keeps a placeholder for that row.
        /// </summary>
        private Batch GetBatchFromReader(SQLiteDataReader reader)
        {
            try
            {
                return new Batch()
                {
                    BatchName = SQLiteUtility.ReadString(reader, 0),
                    Status = (BatchStatus)(!string.IsNullOrWhiteSpace(SQLiteUtility.ReadString(reader, 1)) ? Enum.Parse(typeof(BatchStatus), SQLiteUtility.ReadString(reader, 1)) : BatchStatus.InProgress),
                    StatusInformation = SQLiteUtility.ReadString(reader, 2),
                    Documents = JsonConvert.DeserializeObject<List<Document>>(SQLiteUtility.ReadString(reader, 3)),
                    Profile = JsonConvert.DeserializeObject<ScanProfile>(SQLiteUtility.ReadString(reader, 4)),
                    CreationDate = SQLiteUtility.ReadString(reader, 5)
                };
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, failed to create batch object from data store row ", ex);
                return new Batch();
            }
        }

        /// <summary>
        /// INSERT OR REPLACE acts as an upsert on BatchName (case-insensitive) and rewrites all six
        /// columns of an existing row. Returns false only after an exception has been logged.
        /// </summary>
        public bool Store(Batch batch)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    using (var command = new SQLiteCommand("INSERT OR REPLACE INTO Batches ([BatchName], [Status], [StatusInformation], [Documents], [Profile], [CreationDate]) VALUES (@batchName, @status, @statusInformation, @documents, @profile, @creationDate);", connection))
                    {
                        command.Parameters.AddWithValue("@batchName", batch.BatchName);
                        command.Parameters.AddWithValue("@status", batch.Status);
                        command.Parameters.AddWithValue("@statusInformation", batch.StatusInformation);
                        // Documents and Profile are written as JSON so that GetBatchFromReader can
                        // deserialize them back into List<Document> and ScanProfile.
                        command.Parameters.AddWithValue("@documents", JsonConvert.SerializeObject(batch.Documents));
                        command.Parameters.AddWithValue("@profile", JsonConvert.SerializeObject(batch.Profile));
                        command.Parameters.AddWithValue("@creationDate", batch.CreationDate);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, store batch ", ex);
                return false;
            }
        }

        /// <summary>
        /// Deleting a name that has no row is not an error and still returns true.
        /// </summary>
        public bool Purge(string batchName)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    string deleteCommand = "DELETE FROM Batches WHERE [BatchName] = @batchName";
                    string documentFilesTableExistsCommand = "SELECT COUNT(*) from DocumentFiles";
                    string batchTableExistsCommand = "SELECT COUNT(*) FROM Batches";
                    bool vacuumDB = false;

                    //Delete the batch row first, then vacuum if either table is empty
                    connection.Open();
                    // The finally block closes the connection even if the count or the vacuum
                    // throws. The delete has already been executed without a transaction, so a
                    // false return can still mean the row is gone.
                    try
                    {
                        using (var command = new SQLiteCommand(deleteCommand, connection))
                        {
                            command.Parameters.AddWithValue("@batchName", batchName);
                            command.ExecuteNonQuery();
                        }

                        using (var command = new SQLiteCommand(documentFilesTableExistsCommand, connection))
                        using (var command2 = new SQLiteCommand(batchTableExistsCommand, connection))
                        {
                            // The Batches count is checked first, and the DocumentFiles count runs
                            // only when batches remain. For example, deleting the last batch gives
                            // 0 and a vacuum; with 3 batches left and no document files, the
                            // second check gives 0 and also a vacuum. The counts are read as long
                            // because COUNT(*) comes back as a 64-bit integer.
                            if ((long)command2.ExecuteScalar() == 0) //No batches left
                            {
                                vacuumDB = true;
                            }
                            else if ((long)command.ExecuteScalar() == 0) //No document files left
                            {
                                vacuumDB = true;
                            }

                            if (vacuumDB)
                            {
                                using (var vacuum = new SQLiteCommand("Vacuum", connection))
                                {
                                    vacuum.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    finally
                    {
                        //Now close the connection.
                        connection.Close();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, purging batch ", ex);
                return false;
            }
        }
    }
}
