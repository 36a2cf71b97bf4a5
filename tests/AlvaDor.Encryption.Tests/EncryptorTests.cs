using Xunit;

namespace AlvaDor.Encryption.Tests
{
    public class EncryptorTests
    {
        [Fact]
        public void AnEncryptedPasswordDecryptsToItselfAndIsNotKeptInPlainText()
        {
            var encrypted = Encryptor.EncryptKey("S3cret päss");

            Assert.DoesNotContain("S3cret", encrypted);
            Assert.NotEqual(encrypted, Encryptor.EncryptKey("S3cret päss"));
            Assert.Equal("S3cret päss", Encryptor.DecryptKey(encrypted));
        }
    }
}
