using System;
using System.Diagnostics;

namespace EVVIVO.Logging.Multicast
{
    /// <summary>
    /// The local time to the tick, where the system clock moves on only every few milliseconds.
    /// </summary>
    public class PreciseDateTime
    {
        private static readonly PreciseDateTime Instance = new PreciseDateTime();

        private readonly DateTime _startUtc = DateTime.UtcNow;
        private readonly Stopwatch _elapsed = Stopwatch.StartNew();

        public static PreciseDateTime GetInstance()
        {
            return Instance;
        }

        public DateTime Now
        {
            get { return (_startUtc + _elapsed.Elapsed).ToLocalTime(); }
        }
    }
}
