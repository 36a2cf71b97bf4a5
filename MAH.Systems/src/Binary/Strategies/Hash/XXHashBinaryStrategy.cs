using System.IO;
using K4os.Hash.xxHash;

namespace MAH.Systems.Binary.Strategies.Hash
{
    /// <summary>
    /// The 64-bit xxHash of a whole stream, as 16 lowercase hex digits.
    /// </summary>
    public class XXHashBinaryStrategy
    {
        /// <summary>
        /// Hashes the stream from its start and leaves it at position 0, ready to be read again.
        /// </summary>
        public string ComputeHash(Stream stream)
        {
            var hash = new XXH64();
            var buffer = new byte[81920];
            int read;

            stream.Position = 0;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                hash.Update(buffer, 0, read);
            }
            stream.Position = 0;

            return hash.Digest().ToString("x16");
        }
    }
}
