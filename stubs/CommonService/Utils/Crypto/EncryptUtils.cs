// Stands in for the host's CommonService: the signature hash.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonService.Utils.Crypto
{
    public class EncryptUtils
    {
        /// <summary>
        /// Lower-case hex of SHA256 over the UTF-8 bytes.
        /// </summary>
        public static String SHA256Sign(String str)
        {
            return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(str)));
        }
    }
}
