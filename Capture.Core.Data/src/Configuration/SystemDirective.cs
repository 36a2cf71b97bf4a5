using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    /// <summary>
    /// An instruction to a service endpoint or worker (its target), which it marks received when it has read it.
    /// </summary>
    [ManagementClass("SystemDirectives", true)]
    public class SystemDirective : ManagementObject<int>, ISystemDirective
    {
        [ManagementProperty]
        public string Target { get; set; }

        [ManagementProperty]
        public string Action { get; set; }

        [ManagementProperty]
        public string Parameters { get; set; }

        [ManagementProperty]
        public string Status { get; set; }

        [ManagementProperty]
        public bool Received { get; set; }

        [ManagementProperty]
        public string Message { get; set; }

        public SystemDirective()
        {
        }

        public SystemDirective(ICluster cluster, string target, string action, string parameters)
        {
            ManagementDb = new ManagementDB(cluster);
            Target = target;
            Action = action;
            Parameters = parameters;
        }
    }
}
