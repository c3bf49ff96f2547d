/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as lowercase hexadecimal.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public class MD5
{

    public static string create(string _v)
    {
        UTF8Encoding encoder = new UTF8Encoding();
        byte[] encrBytes = encoder.GetBytes(_v);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] MD5Bytes = md5.ComputeHash(encrBytes);
        md5.Clear();

        string md5_result = "";

        for (int i = 0; i < MD5Bytes.Length; i++)
        {
            // Each byte is padded to two digits, so 0x0a becomes "0a" and the result is 32
            // characters.
            md5_result += Convert.ToString(MD5Bytes[i], 16).PadLeft(2, '0');
        }

        return md5_result.PadLeft(32, '0');
    }
}
