using System.Net;

namespace Capture.Core.Utility
{
    public static class Machine
    {
        /// <summary>
        /// The fully qualified name of this machine, as the name resolver gives it for the host name.
        /// </summary>
        public static string GetFQMachine()
        {
            return Dns.GetHostEntry(Dns.GetHostName()).HostName;
        }
    }
}
