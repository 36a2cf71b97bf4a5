using EVVIVO.Logging.Multicast;
using System;

namespace Capture.Core.Data.Import
{
    /// <summary>
    /// Class ImportUtility.
    /// </summary>
    internal class ImportUtility
    {
        /// <summary>
        /// Generates the name of the batch.
        /// </summary>
        /// <returns>System.String.</returns>
        internal static string GenerateBatchName()
        {
            return PreciseDateTime.GetInstance().Now.ToString("yyyyMMdd-HHmmssfff");
        }
    }
}
