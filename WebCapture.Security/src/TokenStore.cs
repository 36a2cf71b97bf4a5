using System;
using System.Collections.Concurrent;
using System.Linq;

namespace WebCapture.Security
{
    public class TokenStore : ITokenStore
	{
        public ConcurrentDictionary<string, WebCaptureSecurityToken> ValidatedTokens { get; }

		public TokenStore()
		{
			ValidatedTokens = new ConcurrentDictionary<string, WebCaptureSecurityToken>();
		}
		
		public void AddToken(string tokenString, WebCaptureSecurityToken token)
		{
			ValidatedTokens.TryAdd(tokenString, token);

			// Removing old tokens
			
			var oldTokens = ValidatedTokens.Where(x => (DateTime.UtcNow - (x.Value.DateTime).ToUniversalTime()).TotalSeconds > TokenAuthUtility.TIMEOUT_SECONDS);

			foreach (var oldToken in oldTokens)
			{
				ValidatedTokens.TryRemove(oldToken.Key, out var removed);
			}
		}
		
		public bool TokenExists(string tokenString)
		{
			return ValidatedTokens.ContainsKey(tokenString);
		}
    }
}
