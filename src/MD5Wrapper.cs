/*
 * Hashes the UTF-8 bytes of the input with MD5 and returns the 16-byte digest as a 32-character
 * lowercase hex string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

[NotConvertedAttribute]
[NotRenamedAttribute]
public static class MD5Wrapper 
{
	[NotRenamedAttribute]
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
 
        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
 
        // Convert the hash bytes to a string (base 16)
        string hashString = "";
 
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Every byte becomes two hex digits. For example, byte 10 becomes "a" and is padded to
            // "0a", which keeps each byte at a fixed width.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
 
       // Sixteen bytes at two digits each already make 32 characters.
       return hashString.PadLeft(32, '0');
    }
}
