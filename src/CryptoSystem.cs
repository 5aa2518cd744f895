/*
 * Encrypts and decrypts text with AES in CBC mode. The random IV is stored in the first 16 bytes,
 * and the whole result is Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save file's cipher: AES with a fresh IV written before the data, as Base64 text.
/// </summary>
public static class CryptoSystem
{
    /// <summary>
    /// SHA-256 of a fixed string, so every run derives the same 32-byte key.
    /// </summary>
    static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("UserData"));

    public static string Encryption(string p_text)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key;
            byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(p_text), aes.IV);
            byte[] contents = new byte[aes.IV.Length + data.Length];
            aes.IV.CopyTo(contents, 0);
            data.CopyTo(contents, aes.IV.Length);
            return Convert.ToBase64String(contents);
        }
    }

    public static string Decryption(string p_text)
    {
        byte[] contents = Convert.FromBase64String(p_text);
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key;
            // Splits the decoded bytes at 16, the AES block size: IV first, then ciphertext.
            return Encoding.UTF8.GetString(aes.DecryptCbc(contents.AsSpan(16), contents.AsSpan(0, 16)));
        }
    }
}
