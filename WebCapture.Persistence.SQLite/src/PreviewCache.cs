/*
 * Image cache whose rows live in a table named Previews; all storage behavior comes from
 * SQLiteImageCache.
 */
using System.Data.SQLite;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Contracts.Structure;
using EVVIVO.Logging.Contracts;
namespace WebCapture.Persistence.SQLite
{
    public class PreviewCache : SQLiteImageCache, IPreviewCache
    {
        public PreviewCache(IImageSQLiteConfig config, ILogger logger)
            : base(config, "Previews", logger)
        {
        }
    }
}
