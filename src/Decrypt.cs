/*
 * Reads back what Encrypt.EncryptString wrote: Base64 of a 16-byte IV and the AES-256-CBC cipher
 * text under the same fixed key. Text that is not in that form (a save written before encryption,
 * or damaged) is logged and returned unchanged, so the caller's JSON reader decides what to do with
 * it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Decrypt
{
    public static string DecryptString(string cipherText)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            return cipherText;
        }

        try
        {
            byte[] input = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                int ivLength = aes.BlockSize / 8;
                if (input.Length <= ivLength)
                {
                    throw new CryptographicException("Too short for an IV and a block");
                }
                aes.Key = Encrypt.Key;
                byte[] iv = new byte[ivLength];
                Buffer.BlockCopy(input, 0, iv, 0, ivLength);
                byte[] cipher = new byte[input.Length - ivLength];
                Buffer.BlockCopy(input, ivLength, cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv));
            }
        }
        catch (Exception e) when (e is FormatException || e is CryptographicException)
        {
            Debug.LogWarning("Decrypt: text is not encrypted save data (" + e.Message + ")");
            return cipherText;
        }
    }
}
