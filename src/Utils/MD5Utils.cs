/*
 * Hashes strings with MD5 over their UTF-8 bytes and returns the 16-byte digest as 32 uppercase
 * hex characters. One variant first mixes the input with its own reversal.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace TelmeTor.Utils
{
    /// <summary>
    /// MD5加密
    /// </summary>
    public class MD5Utils
    {


        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string EncryptMD5(string data)
        {
            MD5 md5 = MD5.Create();
            string encryptedKey = "";
            byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            for (int i = 0; i < bytes.Length; i++)
            {
                // X2 gives exactly two uppercase hex digits per byte, so the result is always 32
                // characters.
                encryptedKey += bytes[i].ToString("X2");
            }
            return encryptedKey;

        }

        /// <summary>
        /// MD5加密（逐字节补零）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ZpEncryptMD5(string data)
        {
            MD5 md5 = MD5.Create();
            string encryptedKey = "";
            byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            for (int i = 0; i < bytes.Length; i++)
            {
                // Padding X to two digits gives the same text as X2, e.g. byte 0x0A gives A, then
                // 0A.
                encryptedKey += bytes[i].ToString("X").PadLeft(2, '0');
            }
            return encryptedKey;
        }

        /// <summary>
        /// 反转异或后MD5加密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string YtEncryptMD5(string data)
        {

            //反转字符串的字符形成一个hex2
            char[] arr_rev = data.ToCharArray();
            // The reversed copy has the same number of characters as data, as ConvertHexToXor
            // needs.
            System.Array.Reverse(arr_rev);
            string hex2 = new string(arr_rev);

            //异或转换，以hex1,hex2两个参数的Ascll码
            string strtoMd5 = ConvertHexToXor(data, hex2);

            string encryptedKey = "";
            MD5 md5 = MD5.Create();
            // The hashed text is the concatenated decimal XOR values, not the original string.
            byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(strtoMd5));
            for (int i = 0; i < bytes.Length; i++)
            {
                encryptedKey += bytes[i].ToString("X2");
            }
            return encryptedKey;
        }

        /// <summary>
        /// 异或转换，以hex1,hex2两个参数的Ascll码
        /// </summary>
        /// <param name="hex1"></param>
        /// <param name="hex2"></param>
        /// <returns></returns>
        public static string ConvertHexToXor(string hex1, string hex2)
        {
            string returnstr = "";
            // Reads b2 at every index of b1, so hex2 must encode to at least as many bytes as
            // hex1. Characters outside ASCII encode as question marks.
            byte[] b1 = Encoding.ASCII.GetBytes(hex1);
            byte[] b2 = Encoding.ASCII.GetBytes(hex2);
            for (int i = 0; i < b1.Length; i++)
            {
                // Each pair of codes is XORed and written in decimal without separators. For
                // example, ab against ba gives 97^98=3 and 98^97=3, so the result is 33.
                long num = b1[i] ^ b2[i];
                returnstr += num.ToString();
            }
            return returnstr;
        }

    }
}
