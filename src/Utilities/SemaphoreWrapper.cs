/*
 * Wraps a System.Threading.Semaphore behind ISemaphoreWrapper and passes WaitOne and Release
 * straight through.
 */
using System;
using System.Threading;

namespace SnagitCommonDotNet.Utilities
{
    public class SemaphoreWrapper : ISemaphoreWrapper, IDisposable
    {
        private Semaphore _semaphore;
        
        public SemaphoreWrapper(int initialCount, int maximumCount)
        {
            _semaphore = new Semaphore(initialCount, maximumCount);
        }

        public void Dispose()
        {
            if (_semaphore != null)
            {
                _semaphore.Dispose();
                // The field is nulled after disposing, so a second Dispose does nothing.
                _semaphore = null;
            }
        }

        public int Release()
        {
            // Returns the semaphore count from before this release.
            return _semaphore.Release();
        }

        public bool WaitOne()
        {
            return _semaphore.WaitOne();
        }
    }
}
