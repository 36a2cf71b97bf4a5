using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WebCapture.Security
{
	public class Encryption
	{
		public const string DEFAULT_SSL_DOMAIN = "capture-host.example";
		
		private static readonly int SALT_SIZE = 128;

		private static string password = "<encryption-password>";
		
		public static byte[] Encrypt(byte[] dataToEncrypt)
		{
			using (Rijndael aes = Rijndael.Create())
			{
				RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
				byte[] saltBytes = new byte[16];
				provider.GetBytes(saltBytes);
				Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(password, saltBytes, 506);
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Key = rfc.GetBytes(aes.KeySize / 8);
				aes.IV = saltBytes;

				using (MemoryStream ms = new MemoryStream())
				{
					ms.Write(saltBytes, 0, saltBytes.Length);

					using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(aes.Key, aes.IV), CryptoStreamMode.Write))
					{
						cs.Write(dataToEncrypt, 0, dataToEncrypt.Length);
					}

					return ms.ToArray();
				}
			}
		}
		
		public static byte[] Decrypt(byte[] dataToDecrypt)
		{
			using (Rijndael aes = Rijndael.Create())
			{

				using (MemoryStream ms = new MemoryStream(dataToDecrypt))
				{
					byte[] saltBytes = new byte[16];
					ms.Read(saltBytes, 0, 16);
					Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(password, saltBytes, 506);
					aes.KeySize = 256;
					aes.BlockSize = 128;
					aes.Key = rfc.GetBytes(aes.KeySize / 8);
					aes.IV = saltBytes;

					using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(aes.Key, aes.IV), CryptoStreamMode.Read))
					{
						byte[] decryptedData = new byte[dataToDecrypt.Length];
						cs.Read(decryptedData, 0, decryptedData.Length);
						return decryptedData;
					}
                                    }
			}
		}
    }
}
