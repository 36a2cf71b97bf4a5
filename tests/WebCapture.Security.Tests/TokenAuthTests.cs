using System;
using System.IO;
using EVVIVO.Pas.Ocr.Contracts;
using WebCapture.Contracts.Config;
using WebCapture.Persistence.SQLite;
using Xunit;

namespace WebCapture.Security.Tests
{
    public class TokenAuthTests : ISettingsSQLiteConfig
    {
        private const string Origin = "https://capture.example";
        public string SettingsRelativeFileName { get; } = Path.Combine(Path.GetTempPath(), "tokentests-" + Guid.NewGuid(), "settings.db");

        private SqliteSettingStore NewSettingStore() => new SqliteSettingStore(new SettingsCache(this, new TestLogger()));

        [Fact]
        public void AFreshTokenIsAcceptedOnceAndItsReplayRefused()
        {
            var tokens = new TokenStore();
            var settings = NewSettingStore();
            var token = WebCaptureSecurityToken.Generate("user-1", "server-1", DateTime.UtcNow).ToEncryptedString();

            Assert.True(TokenAuthUtility.AuthToken(Origin, token, tokens, new TestLogger(), settings));
            Assert.Equal(Origin, settings.GetSetting("origin"));
            Assert.False(TokenAuthUtility.AuthToken(Origin, token, tokens, new TestLogger(), settings));
        }

        [Fact]
        public void AStaleTokenIsRefused()
        {
            var issued = DateTime.UtcNow.AddMinutes(-2);
            var token = new WebCaptureSecurityToken { UserToken = "user-1", ServerName = "server-1", DateTime = issued, DateTimeClient = issued }.ToEncryptedString();

            Assert.False(TokenAuthUtility.AuthToken(Origin, token, new TokenStore(), new TestLogger(), NewSettingStore()));
        }

        [Fact]
        public void AnUnknownOriginIsRefusedWhenTheListHoldsOthers()
        {
            var settings = NewSettingStore();
            settings.UpdateSetting("origin", Origin);
            var token = WebCaptureSecurityToken.Generate("user-1", "server-1", DateTime.UtcNow).ToEncryptedString();

            // No desktop prompt can show here (no WPF under Mono): the origin stays untrusted, and later checks still run.
            Assert.False(TokenAuthUtility.AuthToken("https://other.example", token, new TokenStore(), new TestLogger(), settings));
            Assert.Equal(Origin, settings.GetSetting("origin"));
            Assert.True(TokenAuthUtility.AuthToken(Origin, token, new TokenStore(), new TestLogger(), settings));
        }
    }
}
