/*
 * Wraps a ReaderWriterLockSlim that allows recursion, so callers can take a read or write lock and
 * release it by disposing the returned object, usually in a using block. Read and Write enter the
 * lock at once and return a Scope that exits the same kind of lock.
 */
using System;
using System.Threading;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// Read/Write Locker based on SlimReaderWriterLock
    /// Can be used like so:
    /// using(readWriteLocker.Read()) { ... }
    /// or
    /// using(readWriteLocker.Write()) { ... }
    /// </summary>
    internal sealed class ReadWriteLocker : IDisposable
    {
        private sealed class Scope : IDisposable
        {
            private Action onDispose;

            public Scope(Action onDispose)
            {
                this.onDispose = onDispose;
            }

            /// <summary>
            /// The action is cleared after its first run, so disposing a Scope twice exits the lock
            /// only once.
            /// </summary>
            public void Dispose()
            {
                if (onDispose != null)
                    onDispose();
                onDispose = null;
            }
        }

        private ReaderWriterLockSlim locker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public IDisposable Read()
        {
            locker.EnterReadLock();
            return new Scope(() => locker.ExitReadLock());
        }

        public IDisposable Write()
        {
            locker.EnterWriteLock();
            return new Scope(() => locker.ExitWriteLock());
        }

        public void Dispose()
        {
            if (locker != null)
                locker.Dispose();
            locker = null;
        }
    }
}
