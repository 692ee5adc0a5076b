/*
 * Encrypts a string with Rijndael under a fixed key in ECB mode with PKCS7 padding and returns
 * Base64 text. Decrypt reverses each step, so both methods must keep the same key, mode and
 * padding or decryption fails.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace SoltaRa.Class
{
    class SecurityEncrypt
    {
        public static string Encrypt(string toEncrypt)
        {
            // The key is the UTF-8 bytes of a fixed string. Rijndael accepts only 16, 24 or 32
            // bytes, so any other length throws when assigned.
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string toDecrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");
            // Input must be Base64 text produced by Encrypt. Other text throws in
            // FromBase64String, and altered bytes may throw on padding in TransformFinalBlock.
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
