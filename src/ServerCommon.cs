/*
 * Static helpers for hashing text and turning dotted version strings into comparable integers.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class ServerCommon
{
    /// <summary>
    /// MD5 of the UTF-8 bytes, written as 32 lowercase hex digits with each byte padded to two.
    /// </summary>
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        return hashString.PadLeft(32, '0');
    }

    public static int versionValue(string version)
    {
        if (version == string.Empty || version == null)
            return 0;
        string[] verStrArray = version.Split('.');
        int verArrayLen = verStrArray.Length;
        int ret = 0;
        int proportity = 1000;
        for (int i = 0; i < verArrayLen; ++i)
        {
            ret += int.Parse(verStrArray[i]) * proportity;
            proportity /= 10;
            if (proportity == 1)
                break;
        }

        return ret;
    }
}
