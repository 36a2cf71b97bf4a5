/*
 * Keeps settings as string key/value rows in a SQLite table named Settings, with values usually
 * holding JSON. The constructor creates the table and then migrates two entries from the older
 * v151 layout: it derives separation settings from stored scan options and rewrites old-format
 * scanner settings. GetSetting reloads the whole table on each call, Store upserts by key, and
 * Purge deletes by key. Read and write errors are logged and give empty results or false, but
 * migration errors are not caught.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using EVVIVO.ScanHost.Contracts.Versioned;
using ScanOptions = EVVIVO.ScanHost.Contracts.Versioned.v151.ScanOptions;
using System.Threading;
using System.Data;

namespace WebCapture.Persistence.SQLite
{
    public class SettingsCache : ISettingsCache
    {
        private readonly string _tableName;
        private readonly ILogger _logger;
        private readonly string _connectionString;
        private static readonly ReaderWriterLockSlim DatabaseLock = new ReaderWriterLockSlim();
        public readonly string BARCODE_DETECTIONS_KEY = "BarcodeDetections";
        public readonly string POPULATION_SETTINGS_KEY = "PopulationSettings";
        public readonly string SEPARATION_SETTINGS_KEY = "SeparationSettings";
        public readonly string PAGE_REMOVAL_SETTINGS_KEY = "PageRemovalSettings";
        public readonly string SCANNER_SETTINGS_KEY = "ScannerSettings";
        private readonly string SCAN_OPTIONS_KEY = "ScanOptions";
        private const string tableName = "Settings";
        private const string sqlTableCreateCommand = @"CREATE TABLE IF NOT EXISTS {0} (
                                       [Key] TEXT PRIMARY KEY NOT NULL COLLATE NOCASE,
                                       [Value] TEXT
                                   );";


        public SettingsCache(ISettingsSQLiteConfig config, ILogger logger)
        {
            _tableName = tableName;
            _logger = logger;
            _connectionString = SQLiteUtility.CreateSQLiteDatabase(DatabaseLock, config.SettingsRelativeFileName, tableName, logger, sqlTableCreateCommand, null);
            // Must run after the connection string is assigned, because the migration reads and
            // writes through it.
            PerformNecessaryVersionUpdates();
        }

        private void PerformNecessaryVersionUpdates()
        {
            var settings = GetSettings();
            UpdateFromV151(settings);
        }

        /// <summary>
        /// Works on a snapshot read before any writes. Separation settings are derived only while
        /// that key is missing or null, so after one successful store this branch is skipped on
        /// later starts, and the ScanOptions row stays in place. Scanner settings are converted
        /// whenever the stored JSON has no top-level Version property. Parse or deserialize errors
        /// are not caught here and escape the constructor.
        /// </summary>
        private void UpdateFromV151(Dictionary<string, string> settings)
        {
            if (settings == null || settings.Count == 0) return;

            if (settings.ContainsKey(SCAN_OPTIONS_KEY) && settings[SCAN_OPTIONS_KEY] != null
                && (!settings.ContainsKey(SEPARATION_SETTINGS_KEY) || settings[SEPARATION_SETTINGS_KEY] == null))
            {
                var scanOptions = JsonConvert.DeserializeObject<ScanOptions>(settings[SCAN_OPTIONS_KEY]);
                Store(SEPARATION_SETTINGS_KEY, JsonConvert.SerializeObject(new SeparationSettings(scanOptions)));
                //Note leaving scan options in case
            }

            if (settings.ContainsKey(SCANNER_SETTINGS_KEY) && settings[SCANNER_SETTINGS_KEY] != null)
            {
                var jo = JObject.Parse(settings[SCANNER_SETTINGS_KEY]);
                if (jo.Property("Version") == null) //Version only exists in new ScannerSettings object
                {
                    var tmpSetting = JsonConvert.DeserializeObject<EVVIVO.ScanHost.Contracts.Versioned.v151.ScannerSettings>(settings[SCANNER_SETTINGS_KEY]);
                    Store(SCANNER_SETTINGS_KEY, JsonConvert.SerializeObject(new EVVIVO.ScanHost.Contracts.Configuration.ScannerSettings(tmpSetting)));
                }
            }
        }

        /// <summary>
        /// SELECT * depends on Key being column 0 and Value column 1, as in the create statement. A
        /// row that fails to read or add is logged and skipped while the other rows are kept; an
        /// outer failure returns whatever was collected.
        /// </summary>
        public Dictionary<string, string> GetSettings()
        {
            var result = new Dictionary<string, string>();
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    using (var command = new SQLiteCommand("SELECT * FROM " + _tableName, connection))
                    {
                        connection.Open();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    result.Add(reader.GetString(0), reader.IsDBNull(1) ? null : reader.GetString(1));
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error("SQLITE Issue, failed to create setting key value pair from data store row ", ex);
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, getting settings ", ex);
            }
            return result;
        }

        /// <summary>
        /// Each call reads the whole table. The key match uses case-sensitive ==, while the table
        /// key is NOCASE, so a row stored as "scanoptions" is not found with "ScanOptions" even
        /// though Store with either spelling writes the same row. A missing key yields a default
        /// KeyValuePair, so the result is null.
        /// </summary>
        public string GetSetting(string key)
        {
            return GetSettings().FirstOrDefault(kvp => kvp.Key == key).Value;
        }

        /// <summary>
        /// Upserts by key; a null value is stored as NULL and GetSettings reads it back as null.
        /// </summary>
        public bool Store(string key, string value)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    using (var command = new SQLiteCommand("INSERT OR REPLACE INTO " + _tableName + " ([Key], [Value]) VALUES (@key, @value);", connection))
                    {
                        command.Parameters.AddWithValue("@key", key);
                        command.Parameters.AddWithValue("@value", value);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, store setting ", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true even when the key has no row.
        /// </summary>
        public bool Purge(string key)
        {
            try
            {
                using (var connection = new SQLiteConnection(_connectionString, true))
                {
                    using (var command = new SQLiteCommand("DELETE FROM " + _tableName + " WHERE [Key] = @key", connection))
                    {
                        command.Parameters.AddWithValue("@key", key);
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("SQLITE Issue, purging setting ", ex);
                return false;
            }
        }
    }
}
