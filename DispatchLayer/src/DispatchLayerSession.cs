using System;
using System.IO;
using CYRIRIO.SystemsLayer;
using DispatchLayer.Contracts;
using DispatchLayer.Contracts.Domain;
using DispatchLayer.Contracts.Services;
using DispatchLayer.Domain;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DispatchLayer
{
    /// <summary>
    /// What the dispatch layer's services share: the settings, the logger provider, the locker, and the
    /// files of each batch in the cache folder (&lt;id&gt;/ working folder with batch.json, &lt;id&gt;.info, &lt;id&gt;.batch).
    /// </summary>
    public class DispatchLayerSession
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore
        };

        public DispatchLayerSession(IDispatchLayerSettings settings, IDispatchLayerEventRouter eventRouter, ILoggerProvider loggerProvider, INamedReaderWriterLocker locker, IBatchStorageService batchStorageService)
        {
            Settings = settings;
            LoggerProvider = loggerProvider;
            Locker = locker;
        }

        public IDispatchLayerSettings Settings { get; }

        public ILoggerProvider LoggerProvider { get; }

        public INamedReaderWriterLocker Locker { get; }

        internal string LockName(BatchToken batchToken) => "BATCH_" + batchToken.BatchId;

        internal string WorkingFolder(BatchToken batchToken) => Path.Combine(Settings.CacheLocation, batchToken.BatchId.ToString());

        internal string ManifestPath(BatchToken batchToken) => Path.Combine(WorkingFolder(batchToken), "batch.json");

        internal string InfoPath(BatchToken batchToken) => Path.Combine(Settings.CacheLocation, batchToken.BatchId + ".info");

        internal string ContainerPath(BatchToken batchToken) => Path.Combine(Settings.CacheLocation, batchToken.BatchId + ".batch");

        internal T Read<T>(string path) => JsonConvert.DeserializeObject<T>(File.ReadAllText(path));

        internal void Write(string path, object value) => File.WriteAllText(path, JsonConvert.SerializeObject(value, JsonSettings));

        /// <summary>
        /// Reads the batch's manifest, changes it and writes it back, under the batch's write lock.
        /// </summary>
        internal void UpdateManifest(BatchToken batchToken, Action<BatchManifest> change)
        {
            Locker.RunWithWriteLock(LockName(batchToken), () =>
            {
                var manifest = Read<BatchManifest>(ManifestPath(batchToken));
                change(manifest);
                Write(ManifestPath(batchToken), manifest);
            });
        }
    }
}
