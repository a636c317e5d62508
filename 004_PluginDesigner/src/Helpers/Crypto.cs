using System;
using System.Security.Cryptography;
using System.Text;

namespace PluginDesigner
{
    /// <summary>The one-way form of a machine identity that the licence check compares.</summary>
    public static class Crypto
    {
        public static string Encrypt(string text, bool useHashing)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            if (useHashing)
            {
                using (SHA256 sha = SHA256.Create())
                {
                    bytes = sha.ComputeHash(bytes);
                }
            }
            return Convert.ToBase64String(bytes);
        }
    }

    /// <summary>The signature that a reset of the commands asks for: held in Signature.txt in the program's folder.</summary>
    public static class Secret
    {
        public static string ResetSignature()
        {
            string path = System.IO.Path.Combine(Globals.ProgramDirectory, "Signature.txt");
            return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path).Trim() : null;
        }
    }
}
