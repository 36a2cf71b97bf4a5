/*
 * Keeps ReaderWriterLockSlim instances by name, which allow many readers or one writer at a time.
 * The Run helpers run a body under the named lock's read or write mode, with or without a result,
 * and RemoveLock drops the lock for a name.
 */
using System;
using System.Threading;

namespace WebCapture.Contracts
{
    public interface INamedReaderWriterLocker
    {
        ReaderWriterLockSlim GetLock(string name);
        TResult RunWithReadLock<TResult>(string name, Func<TResult> body);
        void RunWithReadLock(string name, Action body);
        TResult RunWithWriteLock<TResult>(string name, Func<TResult> body);
        void RunWithWriteLock(string name, Action body);
        void RemoveLock(string name);
    }
}
