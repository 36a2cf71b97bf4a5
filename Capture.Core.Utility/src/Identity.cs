using System;
using System.Net;

namespace Capture.Core.Utility
{
    /// <summary>
    /// The block that it opens reaches a file share with the given credential. Windows impersonation has no counterpart
    /// under Mono on Linux, so here the block runs as the current user, who must have access to the share (a mounted path).
    /// </summary>
    public class Identity : IDisposable
    {
        public Identity(NetworkCredential credential)
        {
        }

        public void Dispose()
        {
        }
    }
}
