// Stand-in for the ZPlayerPrefs asset (encrypted PlayerPrefs): values are kept through PlayerPrefs,
// encrypted with AES under a key made from the password and salt given to Initialize.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
    private static byte[] key;
    private static byte[] iv;

    public static void Initialize(string password, string salt)
    {
        var derived = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes(salt), 1000, HashAlgorithmName.SHA256, 48);
        key = derived[..32];
        iv = derived[32..];
    }

    public static bool HasKey(string name) { return PlayerPrefs.HasKey(name); }

    public static void SetString(string name, string value)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            var data = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv);
            PlayerPrefs.SetString(name, Convert.ToBase64String(data));
        }
    }

    /// <summary>A value that does not decrypt under this password and salt reads as empty.</summary>
    public static string GetString(string name)
    {
        try
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(PlayerPrefs.GetString(name)), iv));
            }
        }
        catch (FormatException) { return ""; }
        catch (CryptographicException) { return ""; }
    }
}
