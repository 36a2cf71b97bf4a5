using System.Collections.Concurrent;

namespace WebCapture.Security
{
    public interface ITokenStore
    {
        ConcurrentDictionary<string, WebCaptureSecurityToken> ValidatedTokens { get;  }
        void AddToken(string tokenString, WebCaptureSecurityToken token);
        bool TokenExists(string tokenString);
    }
}
