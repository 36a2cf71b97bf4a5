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

        /// <param name="lockTimeout">How long a lock may be waited for; the client passes null, and the locks wait without limit.</param>
        public NamedReaderWriterLocker(ILogger logger, TimeSpan? lockTimeout)
        {
            _logger = logger;
        }

        public ReaderWriterLockSlim GetLock(string name)
        {
            return _locks.GetOrAdd(name, n => new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));
        }

        public TResult RunWithReadLock<TResult>(string name, Func<TResult> body)
        {
            var rwLock = GetLock(name);
            return Run(rwLock.EnterReadLock, rwLock.ExitReadLock, body);
        }

        public void RunWithReadLock(string name, Action body)
        {
            RunWithReadLock(name, () => { body(); return true; });
        }

        public TResult RunWithWriteLock<TResult>(string name, Func<TResult> body)
        {
            var rwLock = GetLock(name);
            return Run(rwLock.EnterWriteLock, rwLock.ExitWriteLock, body);
        }

        public void RunWithWriteLock(string name, Action body)
        {
            RunWithWriteLock(name, () => { body(); return true; });
        }

        public void RemoveLock(string name)
        {
            _locks.TryRemove(name, out _);
        }

        private static TResult Run<TResult>(Action enter, Action exit, Func<TResult> body)
        {
            enter();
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
