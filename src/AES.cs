using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES for SecureValues: the key is the SHA-256 of the password, a random IV leads the ciphertext,
/// and the whole is Base64 text. Decrypt throws on text that is not such a ciphertext.
/// </summary>
public static class AES {
    public static string Encrypt(string text, string password) {
        using(Aes aes = Aes.Create()) {
            aes.Key = Key(password);
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(result, 0);
            cipher.CopyTo(result, aes.IV.Length);
            return Convert.ToBase64String(result);
        }
    }

    public static string Decrypt(string text, string password) {
        byte[] data = Convert.FromBase64String(text); // FormatException, если это не Base64
        using(Aes aes = Aes.Create()) {
            byte[] iv = new byte[aes.BlockSize / 8];
            Array.Copy(data, iv, iv.Length); // ArgumentException, если короче IV
            byte[] plain = aes.CreateDecryptor(Key(password), iv).TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
            return Encoding.UTF8.GetString(plain); // CryptographicException выше, если ключ или данные не те
        }
    }

    static byte[] Key(string password) {
        using(SHA256 sha = SHA256.Create()) {
            return sha.ComputeHash(Encoding.UTF8.GetBytes(password));
        }
    }
}
