// Replaces the MyToolkit members that this program calls: the format of the settings file, UTF-8 bytes XOR the key, as Base64.
namespace MyToolkit.Encryption
{
    using System;
    using System.Linq;
    using System.Text;

    public static class SimpleEncryption
    {
        public static string Encrypt(string text, int key)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text), key));
        }

        public static string Decrypt(string text, int key)
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text), key));
        }

        private static byte[] Xor(byte[] data, int key)
        {
            return data.Select(b => (byte)(b ^ key)).ToArray();
        }
    }
}
