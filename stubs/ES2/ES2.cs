// Stand-in for Easy Save 2 (ES2): byte arrays saved to a file per path (under Engine.DataPath), AES-GCM-encrypted with the path's password when encrypt=true.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ES2
{
    public static void Save<T>(T[] param, string identifier)
    {
        // Only byte arrays get through this cast, and any other element type throws
        // InvalidCastException, whereas Easy Save 2 serializes other types.
        byte[] bytes = (byte[])(object)param;
        string file = FilePath(identifier);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        string password = Password(identifier);
        File.WriteAllBytes(file, password == null ? bytes : Crypt(bytes, password, true));
    }

    public static T[] LoadArray<T>(string identifier)
    {
        byte[] bytes = File.ReadAllBytes(FilePath(identifier));
        string password = Password(identifier);
        if (password != null)
        {
            bytes = Crypt(bytes, password, false);
        }
        return (T[])(object)bytes;
    }

    public static bool Exists(string identifier)
    {
        return File.Exists(FilePath(identifier));
    }

    private static string FilePath(string identifier)
    {
        int q = identifier.IndexOf('?');
        // The query after '?' is cut off, so tags are ignored and each path holds one array,
        // unlike Easy Save 2's tagged entries.
        return Path.Combine(Engine.DataPath, q < 0 ? identifier : identifier.Substring(0, q));
    }

    private static string Password(string identifier)
    {
        int q = identifier.IndexOf('?');
        if (q < 0)
        {
            return null;
        }
        string password = null;
        bool encrypt = false;
        foreach (string part in identifier.Substring(q + 1).Split('&'))
        {
            int eq = part.IndexOf('=');
            string key = eq < 0 ? part : part.Substring(0, eq);
            string value = eq < 0 ? "" : part.Substring(eq + 1);
            if (key == "encrypt")
            {
                encrypt = value == "true";
            }
            else if (key == "password")
            {
                password = value;
            }
        }
        return encrypt ? password ?? "" : null;
    }

    private static byte[] Crypt(byte[] data, string password, bool encrypt)
    {
        using (AesGcm aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(password)), 16))
        {
            if (encrypt)
            {
                byte[] result = new byte[28 + data.Length];
                RandomNumberGenerator.Fill(new Span<byte>(result, 0, 12));
                aes.Encrypt(new ReadOnlySpan<byte>(result, 0, 12), data, new Span<byte>(result, 28, data.Length), new Span<byte>(result, 12, 16));
                return result;
            }
            byte[] plain = new byte[data.Length - 28];
            aes.Decrypt(new ReadOnlySpan<byte>(data, 0, 12), new ReadOnlySpan<byte>(data, 28, plain.Length), new ReadOnlySpan<byte>(data, 12, 16), plain);
            return plain;
        }
    }
}
