/*
 * Maps a job scope string, either a one-letter code or the full name in any letter case, to a
 * JobScope value, and throws on empty or unrecognised input.
 */
using Capture.Core.Data.Contracts.Jobs;
using System;

namespace Capture.Core.Data.Configuration
{
    public class JobScopeHelper
    {
        public static JobScope Parse(String name)
        {
            // Lower-casing makes "W", "w" and "Worker" all resolve to Worker. A null name throws
            // before matching.
            switch (name.ToLower())
            {
                case "c":
                case "cluster":
                    return JobScope.Cluster; 
                case "m":
                case "machine":
                    return JobScope.Machine;
                case "r":
                case "role":
                    return JobScope.Role;
                case "w":
                case "worker":
                    return JobScope.Worker;

                case "":
                    throw new Exception("Job Scope was not specified");

                default:
                    throw new Exception(string.Format("Job Scope '{0}' is not supported", name));
            }
        }
    }
}
