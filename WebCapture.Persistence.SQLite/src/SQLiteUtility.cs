using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using EVVIVO.Logging.Contracts;

namespace WebCapture.Persistence.SQLite
{
    /// <summary>
    /// Types of schema update requests that can be applied to a database table
    /// </summary> 
    /// <remarks>
    /// Add any new column alter statements to the ApplyDatabaseSchemaChanges method.  Add a new value to the enum then update the request in the callers.
    /// </remarks>
    public enum SchemaUpdateType
    {
        /// <summary>
        /// Add an integer value to a new column
        /// </summary>
        Add = 0,
        /// <summary>
        /// Remove is not Supported
        /// </summary>
        Remove = 1,
        /// <summary>
        /// Rename is not Supported
        /// </summary>
        Rename = 2,
    }

    /// <summary>
    /// Database utility helper methods (location, existence, creation)
    /// This class is used to ensure the database exists and is located in a place we have write access to.
    /// If the database/folder is not writeable we'll fallback to writing to the temporary folder
    /// </summary> 
    public static class SQLiteUtility
    {
        /// <summary>
        /// Ensures the database exists (based on an expected relative path)
        /// </summary>
        /// <param name="relativeFileName">Relative file name of the SQLite database</param>
        /// <returns>File location of the database</returns>
        /// <remarks>Testable</remarks>
        public static string EnsureSQLiteDatabaseExists(string relativeFileName)
        {
            // Update the file name with a full path
            string databaseFileName = Path.GetFullPath(relativeFileName);

            string dbLocation = Path.GetDirectoryName(databaseFileName);
            string shortFileName = Path.GetFileName(databaseFileName);

            // Create the database if it doesn't exist
            if (!File.Exists(databaseFileName))
            {
                try
                {
                    // Create the database, or throw an exception if we can't
                    Directory.CreateDirectory(dbLocation);
                    SQLiteConnection.CreateFile(databaseFileName);
                }
                // If we hit an access issue fall back to the temporary directory
                catch (UnauthorizedAccessException)
                {
                    // If we can't create the file, use last resort (temporary folder)
                    databaseFileName = Path.Combine(Path.GetTempPath(), string.Format(@".\{0}-{1}", Guid.NewGuid(), shortFileName));
                    SQLiteConnection.CreateFile(databaseFileName);
                }
            }

            return databaseFileName;
        }

        /// <summary>
        /// Creates the SQLITE database.
        /// </summary>
        /// <param name="databaseLock">The database lock.</param>
        /// <param name="relativeFileName">Name of the relative file.</param>
        /// <param name="tableName">Name of the table to create.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="tableCreateCommandFormatString">The table create command format string to use (SQLite syntax)</param>
        /// <param name="schemaUpdateRequests">The schema update requests to make to the database - These are supplemental to the given <paramref name="tableCreateCommandFormatString"/></param>
        /// <returns>The connection string of the database</returns>
        /// <remarks>
        ///  Paramterized to use arbitrary database tables.
        /// </remarks>
        public static string CreateSQLiteDatabase(ReaderWriterLockSlim databaseLock, string relativeFileName, string tableName, ILogger logger, string tableCreateCommandFormatString, List<SchemaUpdateRequest> schemaUpdateRequests = null)
        {
            // Ensure the database file exists (the method may move it in an exception scenario)
            string connectionString = "Data Source=" + EnsureSQLiteDatabaseExists(relativeFileName) + ";";

            databaseLock.EnterWriteLock();
            try
            {
                using (var sqlConnection = new SQLiteConnection(connectionString))
                {
                    sqlConnection.Open();

                    // Create the database (does nothing if it exists already)
                    int existingTables;
                    using (var command = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name=@name;", sqlConnection))
                    {
                        command.Parameters.AddWithValue("@name", tableName);
                        existingTables = Convert.ToInt32(command.ExecuteScalar());
                    }
                    using (var command = new SQLiteCommand(string.Format(tableCreateCommandFormatString, tableName), sqlConnection))
                    {
                        command.ExecuteNonQuery();
                    }
                    ApplyDatabaseSchemaChanges(sqlConnection, tableName, schemaUpdateRequests, existingTables == 0);

                    sqlConnection.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error("SQLITE Issue, creating table ", e);
            }
            finally
            {
                databaseLock.ExitWriteLock();
            }

            return connectionString;
        }

        /// <summary>
        /// Applies database schema changes.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="tableName">The name of the table in the database.</param>
        /// <param name="schemaUpdateRequests">The schema update requests.</param>
        /// <param name="forceUpdates">if set to <c>true</c> [force updates].</param>
        private static void ApplyDatabaseSchemaChanges(SQLiteConnection connection, string tableName, List<SchemaUpdateRequest> schemaUpdateRequests, bool forceUpdates)
        {
            /*
                References:
                 http://stackoverflow.com/a/22501031
                 https://www.sqlite.org/lang_altertable.html
            */

            // Ensure there are requests to process
            if (schemaUpdateRequests != null && schemaUpdateRequests.Count > 0)
            {
                int databaseVersion = GetUserVersion(connection);

                // Determine which requests still need to be processed even if the database exists already (the user version
                // is the file's, which several tables share, so a column of an existing table is looked for in the table)
                List<SchemaUpdateRequest> unprocessedRequests = schemaUpdateRequests.Where(sur => forceUpdates || !HasColumn(connection, tableName, sur.ColumnName)).OrderBy(sur => sur.Version).ToList();

                // Ensure there are unprocessed requests
                if (unprocessedRequests != null && unprocessedRequests.Count > 0)
                {
                    foreach (SchemaUpdateRequest request in unprocessedRequests)
                    {
                        switch (request.Type)
                        {
                            case SchemaUpdateType.Add:
                                using (var command = new SQLiteCommand(@"ALTER TABLE " + tableName + " ADD COLUMN " + request.ColumnName + " " + request.ColumnDataType + ";", connection))
                                {
                                    command.ExecuteNonQuery();
                                }
                                break;
                            default:
                                throw new Exception("Schema update request type not supported.");
                        }
                    }

                    // Ensure the version is updated
                    int newDatabaseVersion = unprocessedRequests.Max(fr => fr.Version);
                    if (newDatabaseVersion > databaseVersion)
                    {
                        SetUserVersion(connection, newDatabaseVersion);
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether the table has the column.
        /// </summary>
        private static bool HasColumn(SQLiteConnection connection, string tableName, string columnName)
        {
            using (var command = new SQLiteCommand("PRAGMA table_info(" + tableName + ");", connection))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (string.Equals(reader.GetString(1), columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the database's current user version.
        /// </summary>
        /// <param name="connection">The SQLite database connection.</param>
        /// <returns>
        /// The database's user version (0 if not yet set).
        /// </returns>
        private static int GetUserVersion(SQLiteConnection connection)
        {
            var result = 0;
            using (var command = new SQLiteCommand("PRAGMA user_version;", connection))
            {
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        result = reader.GetInt32(0);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the database's current user version.
        /// </summary>
        /// <param name="connection">The SQLite database connection.</param>
        /// <param name="userVersion">The user version to assign to the database.</param>
        private static void SetUserVersion(SQLiteConnection connection, int userVersion)
        {
            using (var command = new SQLiteCommand(string.Format("PRAGMA user_version = {0};", userVersion), connection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the string.  If the value is NULL, empty string is returned.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="index">The index.</param>
        /// <returns>String</returns>
        /// <remarks>Shorthand to read a potentially database NULL string</remarks>
        public static string ReadString(this SQLiteDataReader reader, int index)
        {
            // Check for the existence of NULL
            if (reader.IsDBNull(index))
            {
                return string.Empty;
            }

            return reader.GetString(index);
        }
    }

    public class ThumbnailCache : SQLiteImageCache, WebCapture.Contracts.Image.IThumbnailCache, WebCapture.Contracts.Image.IImageCache<WebCapture.Contracts.Image.IImage>
    {
        public ThumbnailCache(WebCapture.Contracts.Config.IImageSQLiteConfig config,
            ILogger logger) : base(config, "Thumbnails", logger) { }
    }
}
