using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using DispatchLayer.Contracts.Domain;
using DispatchLayer.Contracts.Services;
using DispatchLayer.Domain;

namespace DispatchLayer.Services
{
    /// <summary>
    /// Packs a batch into &lt;id&gt;.batch: a zip of its batch.json manifest and one entry for each file that the
    /// manifest names; the batch's .info file then records the container's file name and size.
    /// </summary>
    public class DispatchLayerContainerService : IDispatchLayerContainerService
    {
        private readonly DispatchLayerSession _session;

        public DispatchLayerContainerService(DispatchLayerSession session)
        {
            _session = session;
        }

        public Task<BatchContainer> GetBatchStream(BatchToken batchToken)
        {
            var container = _session.Locker.RunWithWriteLock(_session.LockName(batchToken), () =>
            {
                var folder = _session.WorkingFolder(batchToken);
                var manifest = _session.Read<BatchManifest>(_session.ManifestPath(batchToken));
                var entries = new[] { "batch.json" }
                    .Concat(manifest.Documents.SelectMany(d => d.Files.Concat(d.Pages.SelectMany(p => p.Files))).Select(f => f.Entry));

                var path = _session.ContainerPath(batchToken);
                using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
                {
                    foreach (var name in entries)
                    {
                        using (var source = File.OpenRead(Path.Combine(folder, name)))
                        using (var target = zip.CreateEntry(name).Open())
                        {
                            source.CopyTo(target);
                        }
                    }
                }

                var info = _session.Read<BatchInfo>(_session.InfoPath(batchToken));
                info.Container = Path.GetFileName(path);
                info.Size = new FileInfo(path).Length;
                _session.Write(_session.InfoPath(batchToken), info);

                return new BatchContainer { BatchToken = batchToken, FilePath = path, Size = info.Size.Value };
            });

            return Task.FromResult(container);
        }
    }
}
