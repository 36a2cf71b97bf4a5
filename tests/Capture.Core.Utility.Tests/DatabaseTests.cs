using AlvaDor.Encryption;
using Xunit;

namespace Capture.Core.Utility.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void AConnectionStringIsBuiltWithTheDecryptedPasswordAndReadBack()
        {
            var connectionString = Database.BuildConnection("db.local", "SQLEXPRESS", "Cache1", "3307", "capture",
                Encryptor.EncryptKey("p;w=d"), "SslMode=None;Pooling=false", true);

            var properties = Database.ParseConnectionStringProperties(connectionString);

            Assert.Equal("db.local", properties.Server);
            Assert.Equal("3307", properties.Port);
            Assert.Equal("Cache1", properties.Database);
            Assert.Equal("capture", properties.UserName);
            Assert.Equal("p;w=d", properties.Password);
            Assert.Equal("SslMode=None;Pooling=false", properties.PostPendString, ignoreCase: true);
        }
    }
}
