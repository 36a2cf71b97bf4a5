/*
 * Holds Batch objects in a thread-safe dictionary keyed by Guid. It wipes the whole dictionary on
 * a timer instead of expiring entries one by one, so an entry may live anywhere from almost
 * nothing up to one full cacheTimespan.
 */
namespace CoreService
{
    using Capture.Core.Data.Api.WorkItems;
    using System;
    using System.Collections.Concurrent;
    using System.Timers;

    public class BatchCache : ICache<Guid, Batch>
    {
        readonly Timer _timer;
        readonly ConcurrentDictionary<Guid, Batch> _cache = new ConcurrentDictionary<Guid, Batch>();

        public BatchCache(TimeSpan cacheTimespan)
        {
            _timer = new Timer(cacheTimespan.TotalMilliseconds);
            _timer.Elapsed += (o, e) =>
            {
                if (_cache.Count == 0)
                {
                    return;
                }

                // Stopping the timer while Invalidate runs stops further ticks from firing until
                // the clear has finished.
                _timer.Stop();
                Invalidate();
                _timer.Start();
            };
            _timer.Start();
        }

        public bool Contains(Guid key)
        {
            return _cache.ContainsKey(key);
        }

        public bool TryGet(Guid key, out Batch value)
        {
            return _cache.TryGetValue(key, out value);
        }

        public Batch Get(Guid key)
        {
            // Unlike TryGet, this throws KeyNotFoundException when the key is missing, for example
            // right after a timer tick has cleared the cache.
            return _cache[key];
        }

        public bool TryAdd(Guid key, Batch value)
        {
            return _cache.TryAdd(key, value);
        }

        public void Invalidate()
        {
            _cache.Clear();
        }
    }
}
