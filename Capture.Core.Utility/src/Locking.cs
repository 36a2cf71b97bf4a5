using System;
using System.Collections.Generic;
using System.Threading;

namespace Capture.Core.Utility
{
    /// <summary>
    /// Guards the lists that are loaded from one source (the core database), each under its own reader/writer lock. A list
    /// is loaded on first use; in live mode it is loaded again on use once it is older than the timeout, otherwise it is
    /// kept until it is set.
    /// </summary>
    public class Locking<T>
    {
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(300);

        private readonly T _source;
        private readonly bool _liveMode;
        private readonly TimeSpan _timeout;
        private readonly Dictionary<ReaderWriterLock, DateTime> _loadedAt = new Dictionary<ReaderWriterLock, DateTime>();

        public Locking(T source, bool liveMode, TimeSpan? timeout = null)
        {
            _source = source;
            _liveMode = liveMode;
            _timeout = timeout ?? DefaultTimeout;
        }

        public List<X> refreshObject<X>(ref ReaderWriterLock objectLock, ref List<X> list, Func<T, List<X>> load)
        {
            var guard = EnsureLock(ref objectLock);
            guard.AcquireReaderLock(Timeout.Infinite);
            try
            {
                if (!NeedsLoad(guard, list))
                    return list;
                var cookie = guard.UpgradeToWriterLock(Timeout.Infinite);
                try
                {
                    if (NeedsLoad(guard, list))
                        Store(guard, ref list, load(_source));
                    return list;
                }
                finally
                {
                    guard.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                guard.ReleaseReaderLock();
            }
        }

        public void setObject<X>(ref ReaderWriterLock objectLock, ref List<X> list, List<X> value)
        {
            var guard = EnsureLock(ref objectLock);
            guard.AcquireWriterLock(Timeout.Infinite);
            try
            {
                Store(guard, ref list, value);
            }
            finally
            {
                guard.ReleaseWriterLock();
            }
        }

        // A list's lock is null where its owner was deserialized rather than constructed.
        private static ReaderWriterLock EnsureLock(ref ReaderWriterLock objectLock)
        {
            Interlocked.CompareExchange(ref objectLock, new ReaderWriterLock(), null);
            return objectLock;
        }

        private bool NeedsLoad(ReaderWriterLock guard, object list)
        {
            if (list == null)
                return true;
            if (!_liveMode)
                return false;
            lock (_loadedAt)
            {
                DateTime loadedAt;
                return !_loadedAt.TryGetValue(guard, out loadedAt) || DateTime.UtcNow - loadedAt >= _timeout;
            }
        }

        private void Store<X>(ReaderWriterLock guard, ref List<X> list, List<X> value)
        {
            list = value;
            lock (_loadedAt)
            {
                _loadedAt[guard] = DateTime.UtcNow;
            }
        }
    }
}
