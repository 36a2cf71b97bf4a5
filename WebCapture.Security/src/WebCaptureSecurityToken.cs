using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

namespace WebCapture.Security
{
	public class WebCaptureSecurityToken : IEquatable<WebCaptureSecurityToken>
	{
		public string UserToken { get; set; }
		
		public string ServerName { get; set; }
		
		public DateTime DateTime { get; set; }
		
		public DateTime DateTimeClient { get; set; }
        public Guid Entropy { get; set; }
		public WebCaptureSecurityToken()
		{
            //Needed for serialization library.
		}
		
		public WebCaptureSecurityToken(string userToken, string serverName, DateTime currentTime)
		{
			UserToken = userToken;
			ServerName = serverName;
			DateTime = DateTime.UtcNow;
			DateTimeClient = currentTime.AddSeconds(TokenAuthUtility.TIMEOUT_SECONDS);
			Entropy = Guid.NewGuid();
		}

		public byte[] Encrypt(byte[] tokenBytes)
		{
			return Encryption.Encrypt(tokenBytes);
		}
		
		public static byte[] Decrypt(byte[] secureTokenBytes)
		{
			return Encryption.Decrypt(secureTokenBytes);
		}
		
		private byte[] serialize()
		{
			MemoryStream ms = new MemoryStream();
			JsonSerializer serializer = new JsonSerializer();
			
			using (BsonWriter writer = new BsonWriter(ms))
			{
				serializer.Serialize(writer, this);
			}

			return ms.ToArray();
		}
		
		private static WebCaptureSecurityToken deserialize(byte[] tokenBytes)
		{
			MemoryStream ms = new MemoryStream(tokenBytes);

			JsonSerializer serializer = new JsonSerializer();

			using (BsonReader reader = new BsonReader(ms))
			{
				return serializer.Deserialize<WebCaptureSecurityToken>(reader);
			}
		}
		
		public string ToEncryptedString()
		{
			var serializedToken = serialize();

			return Convert.ToBase64String(Encrypt(serializedToken));
		}
		
		public static WebCaptureSecurityToken FromString(string serializedToken)
		{
			var decryptedEncodedBytes = Convert.FromBase64String(serializedToken);
			var token = Decrypt(decryptedEncodedBytes);
			return deserialize(token);
		}
		
		public static WebCaptureSecurityToken Generate(string userToken, string serverName, DateTime currentTime)
		{
			return new WebCaptureSecurityToken(userToken, serverName, currentTime);
		}

		public bool Equals(WebCaptureSecurityToken other)
		{
			//As we're about to send the JavaScript side the datetime in a bson request, JavaScript strips off a few milliseconds, so string compare to be sure
			return other.DateTime.ToString() == DateTime.ToString() && ServerName == other.ServerName && UserToken == other.UserToken;
		}
	}
}
