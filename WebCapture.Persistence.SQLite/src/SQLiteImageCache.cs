/*
 * Stores image bytes in a SQLite table named by the caller, so subclasses such as PreviewCache
 * reuse this logic with their own tables in the configured image database file. Store writes at
 * once, while StoreAsync queues a request that a long-running background task drains in order by
 * calling Store. GetStream and Exists read the table, and Retrieve returns a SQLiteImage handle
 * without touching the database. Errors are logged and turned into null or false.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
namespace WebCapture.Persistence.SQLite
{
    public class SQLiteImageCache : IImageCache<IImage>
    {
        private readonly string _tableName;
        private readonly ILogger _logger;
        private readonly string _connectionString;

        /// <summary>
        /// Static in the base class, so one lock is shared by this class and every subclass
        /// instance; it is only handed to database creation.
        /// </summary>
        private static readonly ReaderWriterLockSlim DatabaseLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Each instance has its own queue and worker. GetConsumingEnumerable blocks waiting for
        /// items and ends only after CompleteAdding has been called and the queue is empty.
        /// </summary>
        private readonly BlockingCollection<StoreEvent> _eventsToProcess = new BlockingCollection<StoreEvent>();

        private const string sqlTableCreateCommand = @"CREATE TABLE IF NOT EXISTS {0} (
                                       [ImageUUID] varchar(36) PRIMARY KEY NOT NULL COLLATE NOCASE,
                                       [Image] BLOB,
                                       [Created] DATETIME
                                   );";

        /// <summary>
        /// The table name is concatenated into every SQL statement rather than bound as a
        /// parameter, so it must be a plain, valid table identifier. No schema changes are passed
        /// for image tables.
        /// </summary>
        public SQLiteImageCache(IImageSQLiteConfig config, string tableName, ILogger logger)
        {
            _tableName = tableName;
            _logger = logger;
            _connectionString = SQLiteUtility.CreateSQLiteDatabase(DatabaseLock, config.ImageRelativeFileName, tableName, logger, sqlTableCreateCommand, null);
            //begin worker thread for asynchronous saving of images
            Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.Name = "SQLITE Storage";
                // Events run one at a time in the order they were queued. Store's return value is
                // discarded, so a failed background save shows only in the log.
                foreach (var storeEvent in _eventsToProcess.GetConsumingEnumerable())
                    Store(storeEvent.Image, storeEvent.CloseStream);
            }, TaskCreationOptions.LongRunning);
        }

        public class StoreEvent
        {
            public IImage Image { get; set; }
            public bool CloseStream { get; set; }
        }

        /// <summary>
        /// Returns before the image is written, so an Exists or GetStream call made right after can
        /// still report false or null. With closeStream true the worker later disposes the image's
        /// stream, so the caller must not use it afterwards.
        /// </summary>
        public virtual void StoreAsync(IImage image, bool closeStream = true) // default parameter value for backward compatibility
        {
            _eventsToProcess.Add(new StoreEvent() { CloseStream = closeStream, Image = image });
        }

        /// <summary>
        /// Copies the entire image stream into a byte array and upserts it with a UTC creation
        /// time. Returns a new SQLiteImage bound to this cache, or null after logging any failure.
        /// </summary>
        public virtual IImage Store(IImage image, bool closeStream = true) // default parameter value for backward compatibility
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("INSERT OR REPLACE INTO  " + _tableName + "  ([ImageUUID], [Image],[Created]) VALUES (@imageUUID, @image,@created);", connection))
                    {
                        Stream stream = null;
                        try
                        {
                            stream = image.GetStream();
                            // Setting Position requires a seekable stream; otherwise this throws,
                            // and Store logs the error and returns null. Rewinding makes sure the
                            // full image is stored even if the stream was read earlier.
                            stream.Position = 0;

                            using (var memoryStream = new MemoryStream())
                            {
                                stream.CopyTo(memoryStream);
                                command.Parameters.AddWithValue("@imageUUID", image.ImageUUID.ToString());
                                command.Parameters.AddWithValue("@image", memoryStream.ToArray());
                                command.Parameters.AddWithValue("@created", DateTime.UtcNow);//Should be in UTC
                                command.ExecuteNonQuery();
                            }
                        }
                        finally
                        {
                            // Runs whether or not the insert succeeded: the stream is either
                            // disposed or rewound for the caller. When the input is a SQLiteImage,
                            // its GetStream builds a fresh MemoryStream on each call, so disposing
                            // that stream does not affect later reads.
                            if (stream != null)
                            {
                                if (closeStream)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                }
                                else
                                {
                                    stream.Position = 0;
                                }
                            }
                        }
                    }
                    connection.Close();
                }
                return new SQLiteImage(image.ImageUUID, this);
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, storing Image ", ex);
                return null;
            }
        }

        /// <summary>
        /// Copies column 0 in 2 KB chunks until reader.GetBytes returns 0. For example, a 5000-byte
        /// blob is read as 2048, 2048 and 904 bytes, then 0. The returned MemoryStream is rewound
        /// to 0 and belongs to the caller.
        /// </summary>
        private static Stream GetBytes(SQLiteDataReader reader)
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
        /// Returns a fresh stream over the stored bytes, or null when no row matches or an error
        /// occurs. Returning from inside the using blocks still disposes the reader and the
        /// connection.
        /// </summary>
        public Stream GetStream(Guid cacheId)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    using (var command = new SQLiteCommand("SELECT Image FROM " + _tableName + " WHERE ImageUUID = @imageUUID", connection))
                    {
                        command.Parameters.AddWithValue("@imageUUID", cacheId.ToString());
                        connection.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return GetBytes(reader);
                            }
                        }
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, getting stream ", ex);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Does not check the table, so it returns a handle even for an unknown id; use Exists or a
        /// null from GetStream to detect a missing image.
        /// </summary>
        public IImage Retrieve(Guid cacheId)
        {
            return new SQLiteImage(cacheId, this);
        }

        /// <summary>
        /// SELECT EXISTS returns 0 or 1 as a long, so the cast and the comparison hold; errors are
        /// logged and reported as false.
        /// </summary>
        public bool Exists(Guid cacheId)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    using (var command = new SQLiteCommand("SELECT EXISTS(SELECT 1 FROM " + _tableName + " WHERE ImageUUID = @imageUUID)", connection))
                    {
                        command.Parameters.AddWithValue("@imageUUID", cacheId.ToString());
                        connection.Open();
                        var result = command.ExecuteScalar();
                        connection.Close();
                        return ((long)result) == 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, checking existance ", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true even when no row matched.
        /// </summary>
        public bool Purge(Guid cacheId)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("DELETE FROM  " + _tableName + "  WHERE [ImageUUID] = @imageUUID", connection))
                    {
                        command.Parameters.AddWithValue("@imageUUID", cacheId.ToString());
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, purging image ", ex);
                return false;
            }
        }

        /// <summary>
        /// Clears only this instance's table; other tables in the same file are untouched, and no
        /// vacuum is run.
        /// </summary>
        public bool PurgeAll()
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand("DELETE FROM  " + _tableName + " ", connection))
                    {
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, purging all images ", ex);
                return false;
            }
        }
    }
}
