/*
 * Decrypts Base64 responses with the key and IV stored by Setting, so Setting must run before
 * Decrypt. Each call creates and disposes its own Aes and decryptor.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 응답 패킷 복호화 (AES-256, CBC, PKCS7). 키는 32자 문자열, IV는 32자리 16진수 문자열
/// </summary>
public class PacketAES
{
    private byte[] _key;
    private byte[] _iv;

    public void Setting(string key, string iv)
    {
        _key = Encoding.UTF8.GetBytes(key);
        _iv = Convert.FromHexString(iv);
    }

    public string Decrypt(string data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = _key;
            aes.IV = _iv;

            byte[] cipher = Convert.FromBase64String(data);
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
