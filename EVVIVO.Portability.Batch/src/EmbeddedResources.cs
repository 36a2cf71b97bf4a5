using System.IO;
using Ionic.Zip;

namespace EVVIVO.Portability.Batch
{
    internal static class EmbeddedResources
    {
        /// <summary>
        /// The bytes of an empty zip archive: the container a new portable batch starts from.
        /// </summary>
        internal static byte[] emptyContainer
        {
            get
            {
                using (var zip = new ZipFile())
                using (var stream = new MemoryStream())
                {
                    zip.Save(stream);
                    return stream.ToArray();
                }
            }
        }
    }
}
