// Replaces the QuickSave library, which is not available here.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CI.QuickSave
{
    // Loads and saves a root's file: JSON, then gzip, then AES with the IV first.
    internal static class QuickSaveStore
    {
        public static string GetPath(string root)
        {
            return Path.Combine(QuickSaveGlobalSettings.StorageLocation, "QuickSave", root + ".json");
        }

        public static JObject Load(string path, QuickSaveSettings settings)
        {
            if (!File.Exists(path))
            {
                return new JObject();
            }
            try
            {
                byte[] bytes = File.ReadAllBytes(path);
                if (settings.SecurityMode == SecurityMode.Aes)
                {
                    using Aes aes = CreateAes(settings);
                    bytes = aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16));
                }
                if (settings.CompressionMode == CompressionMode.Gzip)
                {
                    using var gzip = new GZipStream(new MemoryStream(bytes), System.IO.Compression.CompressionMode.Decompress);
                    using var output = new MemoryStream();
                    gzip.CopyTo(output);
                    bytes = output.ToArray();
                }
                return JObject.Parse(Encoding.UTF8.GetString(bytes));
            }
            catch (Exception e)
            {
                throw new QuickSaveException($"Could not load save file '{path}'", e);
            }
        }

        public static void Save(string path, QuickSaveSettings settings, JObject data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data.ToString(Formatting.None));
            if (settings.CompressionMode == CompressionMode.Gzip)
            {
                using var output = new MemoryStream();
                using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
                {
                    gzip.Write(bytes);
                }
                bytes = output.ToArray();
            }
            if (settings.SecurityMode == SecurityMode.Aes)
            {
                using Aes aes = CreateAes(settings);
                byte[] iv = RandomNumberGenerator.GetBytes(16);
                bytes = [.. iv, .. aes.EncryptCbc(bytes, iv)];
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        // AES-256 key from the password and a fixed salt.
        private static Aes CreateAes(QuickSaveSettings settings)
        {
            Aes aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(settings.Password ?? "", "CI.QuickSave"u8, 10000, HashAlgorithmName.SHA256, 32);
            return aes;
        }
    }
}
