/*
 * Stores document file contents as blobs keyed by the GUID's string form, with a FileType text
 * column added through a version 2 schema change. Store copies the caller's whole stream into a
 * byte array and upserts it, Retrieve wraps the stored bytes in a MemoryStream inside a
 * DocumentFile, and Purge deletes by id. Each call opens and disposes its own connection. Failures
 * are logged and returned as null or false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Structure;
using System.Data.SQLite;
using System.Threading;
using EVVIVO.Logging.Contracts;
using System.Linq;

namespace WebCapture.Persistence.SQLite
{
    public class DocumentFileCache : IDocumentFileCache
    {
        /// <summary>
        /// BatchCache.Purge names this table with its own string literal, so changing this constant
        /// alone does not change that query.
        /// </summary>
        public const string _tableName = "DocumentFiles";
        private readonly ILogger _logger;
        private readonly string _connectionString;
        private static readonly ReaderWriterLockSlim DatabaseLock = new ReaderWriterLockSlim();

        /// <summary>
        /// FileType is not part of the create statement; it comes from GetSchemaChanges.
        /// Guid.ToString yields lowercase, so NOCASE only matters for ids written with other
        /// casing.
        /// </summary>
        private const string sqlTableCreateCommand = @"CREATE TABLE IF NOT EXISTS {0} (
                                       [DocumentFileUUID] varchar(36) PRIMARY KEY NOT NULL COLLATE NOCASE,
                                       [DocumentFile] BLOB
                                   );";

        public DocumentFileCache(IDocumentFileSQLiteConfig config, ILogger logger)
        {
            _logger = logger;
            _connectionString = SQLiteUtility.CreateSQLiteDatabase(
                DatabaseLock, 
                config.DocumentFileRelativeFileName, 
                _tableName, 
                logger, 
                sqlTableCreateCommand,
                GetSchemaChanges()
            );
        }

        private List<SchemaUpdateRequest> GetSchemaChanges()
        {
            return new List<SchemaUpdateRequest>()
            {
                new SchemaUpdateRequest
                {
                    ColumnName = "FileType",
                    ColumnDataType = "TEXT",
                    Type = SchemaUpdateType.Add,
                    Version = 2
                }
            };
        }

        /// <summary>
        /// Returns on the first row read, so the loop runs at most once. With no matching row it
        /// falls through to null, and errors also give null. The cast to byte[] throws on a NULL
        /// blob, which is caught and gives null. "as string" turns a NULL FileType, such as on a
        /// row written before that column existed, into a null file type.
        /// </summary>
        public DocumentFile Retrieve(Guid documentFileId)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("SELECT DocumentFile, FileType FROM DocumentFiles WHERE DocumentFileUUID = @documentFileUUID", connection))
                    {
                        command.Parameters.AddWithValue("@documentFileUUID", documentFileId.ToString());
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                object documentFileBlob = reader["DocumentFile"];
                                object fileTypeObj = reader["FileType"];
                                return new DocumentFile(new MemoryStream((byte[])documentFileBlob), fileTypeObj as string);
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, retrieving document file ", ex);
            }
            return null;
        }

        private Stream GetBytes(SQLiteDataReader reader)
        {
            const int CHUNK_SIZE = 2 * 1024;
            byte[] buffer = new byte[CHUNK_SIZE];
            long bytesRead;
            long fieldOffset = 0;
            var resultStream = new MemoryStream();
            while ((bytesRead = reader.GetBytes(0, fieldOffset, buffer, 0, buffer.Length)) > 0)
            {
                resultStream.Write(buffer, 0, (int)bytesRead);
                fieldOffset += bytesRead;
            }
            resultStream.Position = 0;
            return resultStream;
        }

        /// <summary>
        /// The stream is rewound before copying so the whole file is stored whatever the caller's
        /// position, and rewound again afterwards so the caller can reuse it. A non-seekable stream
        /// is copied from its current position. The stream is never disposed here, so the caller
        /// keeps ownership. A null stream makes CopyTo throw, which is logged and returns false.
        /// </summary>
        public bool Store(Guid documentFileId, Stream documentFileStream, string fileType = ".tiff")
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("INSERT OR REPLACE INTO  DocumentFiles  ([DocumentFileUUID], [DocumentFile], [FileType]) VALUES (@documentFileUUID, @documentFile, @fileType);", connection))
                    {
                        ResetStream(documentFileStream);

                        using (var memoryStream = new MemoryStream())
                        {
                            documentFileStream.CopyTo(memoryStream);
                            command.Parameters.AddWithValue("@documentFileUUID", documentFileId.ToString());
                            command.Parameters.AddWithValue("@documentFile", memoryStream.ToArray());
                            command.Parameters.AddWithValue("@fileType", fileType);
                            command.ExecuteNonQuery();
                        }

                        ResetStream(documentFileStream);
                    }
                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, storing Document File ", ex);
                return false;
            }
        }

        /// <summary>
        /// Only seekable streams can be rewound; other streams are left where they are.
        /// </summary>
        private void ResetStream(Stream stream)
        {
            if (stream != null && stream.CanSeek)
            {
                stream.Position = 0;
            }
        }

        /// <summary>
        /// Returns true even when no row has that id.
        /// </summary>
        public bool Purge(Guid documentFileId)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("DELETE FROM  DocumentFiles  WHERE [DocumentFileUUID] = @documentFileUUID", connection))
                    {
                        command.Parameters.AddWithValue("@documentFileUUID", documentFileId.ToString());
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, purging document file ", ex);
                return false;
            }
        }
    }
}
