/*
 * Converts job types in both directions. Text becomes a JobType by one-letter code or full name,
 * ignoring case. A JobType becomes the single upper-case letter used for it, so Parse("i") gives
 * Import and Parse(JobType.Import) gives 'I'.
 */
using Capture.Core.Data.Contracts.Jobs;
using System;

namespace Capture.Core.Data.Configuration
{
    public class JobTypeHelper
    {
        public static JobType Parse(String name)
        {
            // Lower-casing means "H", "h" and "HEALTH" all give Health; a null name throws before
            // any case is checked.
            switch (name.ToLower())
            {
                case "c":
                case "custom":
                    return JobType.Custom;
                case "m":
                case "maintenance":
                    return JobType.Maintenance;
                case "i":
                case "import":
                    return JobType.Import;
                case "h":
                case "health":
                    return JobType.Health;
                   
                case "":
                    throw new Exception("Job Type was not specified");

                default:
                    throw new Exception(string.Format("Job Type '{0}' is not supported", name));
            }
        }

        /// <summary>
        /// This reverse mapping returns null for a null type instead of throwing. Any value outside
        /// the four listed members, such as an integer cast to JobType, skips every case and
        /// reaches the throw below.
        /// </summary>
        public static char? Parse(JobType? type)
        {
            switch(type)
            {
                case JobType.Import: return 'I';
                case JobType.Maintenance: return 'M';
                case JobType.Custom: return 'C';
                case JobType.Health: return 'H';
                case null: return null;
            }

            throw new Exception(string.Format("Job Type '{0}' is not supported", type));
        }
    }
}
