using System;
using Xunit;

namespace CoreService.Host.Tests
{
    [Collection("Back end")]
    public class UploadTests
    {
        private readonly StartedBackEnd _backEnd;

        public UploadTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void AnUploadWhoseBytesDoNotMatchItsMD5IsRefusedAndAddsNoBatch()
        {
            _backEnd.Channel<ICoreServiceMTOM>("CoreServiceMTOM").Ping();
            var name = "Corrupted " + Guid.NewGuid();
            var response = _backEnd.Upload(_backEnd.PortableBatch(name, new byte[] { 1 }), Convert.ToBase64String(new byte[16]));

            Assert.False(response.Success);
            Assert.Equal("MD5 hash match failed.", response.Exception);
            Assert.DoesNotContain(_backEnd.Service.GetBatches().Data, b => b.Name == name);
        }
    }
}
