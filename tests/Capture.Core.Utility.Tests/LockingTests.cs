using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Capture.Core.Utility.Tests
{
    public class LockingTests
    {
        [Fact]
        public void InLiveModeAListIsLoadedAgainAfterTheTimeoutAndNotBefore()
        {
            var loads = 0;
            Func<string, List<string>> load = source => { loads++; return new List<string> { source + loads }; };
            var locking = new Locking<string>("core", true, TimeSpan.FromSeconds(1));
            var listLock = new ReaderWriterLock();
            List<string> list = null;

            Assert.Equal("core1", locking.refreshObject(ref listLock, ref list, load)[0]);
            Assert.Equal("core1", locking.refreshObject(ref listLock, ref list, load)[0]);
            Thread.Sleep(1100);
            Assert.Equal("core2", locking.refreshObject(ref listLock, ref list, load)[0]);
            Assert.Equal(2, loads);
        }
    }
}
