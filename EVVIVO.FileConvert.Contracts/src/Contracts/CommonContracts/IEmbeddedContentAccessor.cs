/*
 * Gives index-based access to embedded items: their count, each name, content copied to a stream,
 * and the MSG without them.
 */
using System.IO;

namespace Contracts.CommonContracts {
    public interface IEmbeddedContentAccessor {
        int GetEmbeddedContentCount();
        string GetEmbeddedContentName(int index);
        void GetEmbeddedContent(Stream output, int index);
        FileStream GetMSGWithoutEmbeddedContent();
    }
}
