/*
 * String encryption and encoding helpers: AES with a 32-character key, RSA with XML-format keys,
 * MD5 hex digests and Base64. Ciphertexts are returned and accepted as Base64 text. When a guard
 * check fails, an error is logged and null is returned instead of an exception.
 */
using System.Security.Cryptography;
using System.Text;

namespace IxvoRa.Security
{
    public class SecurityUtils
    {
        public static string AesEncrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str)) return null;
            // The key's UTF-8 bytes form an AES-256 key, so the key must also be 32 bytes;
            // non-ASCII characters make it longer and setting Key throws. A null key throws on
            // Length. Empty input returns null, not an empty string.
            if (key.Length != 32)
            {
                Logger.LogError("AesEncrypt is key not 32 length");
                return null;
            }
            var toEncryptArray = Encoding.UTF8.GetBytes(str);

            // ECB mode takes no IV, so equal plaintexts under one key give equal output. A 5-byte
            // plaintext pads to one 16-byte block, which Base64 encodes as 24 characters.
            var rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var cTransform = rm.CreateEncryptor();
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }


        public static string AesDecrypt(string str, string key)
        {

            if (string.IsNullOrEmpty(str)) return null;
            if (key.Length != 32)
            {
                Logger.LogError("AesEncrypt is key not 32 length");
                return null;
            }

            // Input that is not valid Base64 throws FormatException here.
            var toEncryptArray = System.Convert.FromBase64String(str);
            var rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var cTransform = rm.CreateDecryptor();
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string txt)
        {
            using (var md5 = MD5.Create())
            {
                // Hashes the Encoding.Default bytes of txt, so the digest of non-ASCII text
                // depends on the runtime's default encoding. The result is 32 lowercase hex
                // characters.
                byte[] s = md5.ComputeHash(Encoding.Default.GetBytes(txt));
                StringBuilder sb = new StringBuilder();
                for (int n = 0; n < s.Length; n++)
                {
                    sb.Append(s[n].ToString("x2"));
                }
                return sb.ToString();
            }

        }

        ///// <summary>
        ///// BASE64加密
        ///// </summary>
        ///// <param name="txt"></param>
        ///// <returns></returns>
        public static string Base64(string str)
        {
            // Both directions use Encoding.Default, so they match each other but not UTF-8-based
            // Base64 from elsewhere when the default encoding differs.
            byte[] arr = Encoding.Default.GetBytes(str);
            str = System.Convert.ToBase64String(arr);
            return str;
        }

        public static string Base64ToString(string str)
        {
            var arr = System.Convert.FromBase64String(str);
            str = Encoding.Default.GetString(arr);
            return str;
        }
        public static string RSAEncrypt(string publickey, string content)
        {
            if(string.IsNullOrEmpty(publickey))
            {
                Logger.LogError("RSAEncrypt is publickey is Null");
                return null;
            }
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
            // The key is an RSA key serialized as XML. Passing false selects PKCS#1 v1.5 padding,
            // which limits content to the key size in bytes minus 11, or 117 bytes for a 1024-bit
            // key.
            rsaProvider.FromXmlString(publickey);
            var binContent = Encoding.UTF8.GetBytes(content);
            var encryptedContent = rsaProvider.Encrypt(binContent, false);
            return System.Convert.ToBase64String(encryptedContent);
        }

        public static string RSADecrypt(string privatekey, string content)
        {

            if(string.IsNullOrEmpty(privatekey))
            {
                Logger.LogError("RSAEncrypt is privatekey is Null");
                return null;
            }
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
            // The XML must contain the private parameters, and the ciphertext must use the same
            // PKCS#1 v1.5 padding.
            rsaProvider.FromXmlString(privatekey);
            var binContent = rsaProvider.Decrypt(System.Convert.FromBase64String(content), false);
            return Encoding.UTF8.GetString(binContent);
        }
    }
}
