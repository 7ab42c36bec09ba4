/*
 * Encrypts the save files and their cloud copies: AES-256 in CBC mode with the game's fixed key
 * and a fresh random IV per call, written as Base64 of the IV followed by the cipher text.
 * Decrypt.DecryptString turns the result back into the same text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class Encrypt
{
    // The key is the SHA-256 of a fixed passphrase, so every save of every install reads back.
    internal static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("SaveData/Key/v1"));

    public static string EncryptString(string plainText)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key;
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? ""), aes.IV);

            byte[] output = new byte[aes.IV.Length + cipher.Length];
            Buffer.BlockCopy(aes.IV, 0, output, 0, aes.IV.Length);
            Buffer.BlockCopy(cipher, 0, output, aes.IV.Length, cipher.Length);
            return Convert.ToBase64String(output);
        }
    }
}
