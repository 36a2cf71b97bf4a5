using System;
using System.Collections.Concurrent;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace CYRIRIO.SystemsLayer
{
    /// <summary>
    /// Hands out one reader/writer lock per name, and runs a body under a lock by name.
    /// </summary>
    public class NamedReaderWriterLocker : INamedReaderWriterLocker
    {
        private readonly ConcurrentDictionary<string, ReaderWriterLockSlim> _locks = new ConcurrentDictionary<string, ReaderWriterLockSlim>();
        private readonly ILogger _logger;
        private readonly TimeSpan? _lockTimeout;

        /// <param name="lockTimeout">How long RunWithReadLock and RunWithWriteLock wait for a lock; null waits without limit.</param>
        public NamedReaderWriterLocker(ILogger logger, TimeSpan? lockTimeout)
        {
            _logger = logger;
            _lockTimeout = lockTimeout;
        }

        public ReaderWriterLockSlim GetLock(string name)
        {
            return _locks.GetOrAdd(name, n => new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));
        }

        public TResult RunWithReadLock<TResult>(string name, Func<TResult> body)
        {
            var rwLock = GetLock(name);
            return Run(name, rwLock.TryEnterReadLock, rwLock.EnterReadLock, rwLock.ExitReadLock, body);
        }

        public void RunWithReadLock(string name, Action body)
        {
            RunWithReadLock(name, () => { body(); return true; });
        }

        public TResult RunWithWriteLock<TResult>(string name, Func<TResult> body)
        {
            var rwLock = GetLock(name);
            return Run(name, rwLock.TryEnterWriteLock, rwLock.EnterWriteLock, rwLock.ExitWriteLock, body);
        }

        public void RunWithWriteLock(string name, Action body)
        {
            RunWithWriteLock(name, () => { body(); return true; });
        }

        public void RemoveLock(string name)
        {
            _locks.TryRemove(name, out _);
        }

        private TResult Run<TResult>(string name, Func<TimeSpan, bool> tryEnter, Action enter, Action exit, Func<TResult> body)
        {
            if (!_lockTimeout.HasValue)
            {
                enter();
            }
            else if (!tryEnter(_lockTimeout.Value))
            {
                _logger.LogWarning("Timed out after {Timeout} waiting for the lock {Name}", _lockTimeout.Value, name);
                throw new TimeoutException($"Timed out waiting for the lock '{name}'");
            }

            try
            {
                return body();
            }
            finally
            {
                exit();
            }
        }
    }
}
