using System;
using System.Security.Cryptography;
using System.Text;

namespace WebCapture.Security
{
    public static class BatchUtility
    {
        public static Guid GenerateGuidFromString(string batchName, string userToken)
        {
            using (MD5 md5Hasher = MD5.Create())
            {
                byte[] guidInput = Encoding.UTF8.GetBytes(batchName + userToken);
                return new Guid(md5Hasher.ComputeHash(guidInput));
            }
        }
    }
}
