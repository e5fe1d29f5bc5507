/*
 * Encrypts and decrypts text with AES, deriving the key and IV from a password through
 * Rfc2898DeriveBytes and carrying ciphertext as Base64. The string methods turn text into UTF-16
 * bytes, derive a 32-byte key and a 16-byte IV from one derivation object, and pass them to the
 * byte-array methods. Those methods push the data through a CryptoStream into a memory buffer.
 * Decryption needs the same password and salt to reproduce the key and IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace torneTec.BusAccess.LocationInfo {

    public class BamLocationInfoCryptography {
        public static byte[] EncryptData(byte[] clearData, byte[] key, byte[] IV) {
            byte[] resultArrray = new byte[0];
            using (MemoryStream memStre = new MemoryStream()) {
                var aes = Aes.Create();
                aes.Key = key;
                aes.IV = IV;
                CryptoStream crStream = new CryptoStream(memStre, aes.CreateEncryptor(), CryptoStreamMode.Write);
                // Disposing the CryptoStream flushes the final padded block into memStre, so the
                // buffer is read only after this block ends.
                using (crStream) {
                    crStream.Write(clearData, 0, clearData.Length);
                }
                resultArrray = memStre.ToArray();
            }
            return resultArrray;
        }
        public static byte[] DecryptData(byte[] cipherData, byte[] key, byte[] IV) {
            byte[] resultArrray = new byte[0];
            using (MemoryStream memStre = new MemoryStream()) {
                var aes = Aes.Create();
                aes.Key = key;
                aes.IV = IV;
                // Decryption also writes: ciphertext goes in and plaintext collects in memStre.
                CryptoStream crStream = new CryptoStream(memStre, aes.CreateDecryptor(), CryptoStreamMode.Write);
                using (crStream) {
                    crStream.Write(cipherData, 0, cipherData.Length);
                }
                resultArrray = memStre.ToArray();
            }
            return resultArrray;
        }
        public static string EncryptString(string clearText, string password) {
            byte[] data = System.Text.Encoding.Unicode.GetBytes(clearText);
            byte[] _salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 };
            var key = new Rfc2898DeriveBytes(password, _salt);
            // The call order matters: the first 32 derived bytes become the key and the next 16
            // the IV.
            return Convert.ToBase64String(EncryptData(data, key.GetBytes(32), key.GetBytes(16)));
        }
        public static string DecryptString(string cipherText, string password) {
            // A null ciphertext yields an empty string, but malformed Base64 still throws a
            // FormatException on the next line.
            if (cipherText == null) return "";
            byte[] cipherData = Convert.FromBase64String(cipherText);
            byte[] _salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 };
            var key = new Rfc2898DeriveBytes(password, _salt);
            byte[] data = DecryptData(cipherData, key.GetBytes(32), key.GetBytes(16));
            return System.Text.Encoding.Unicode.GetString(data);
        }

    }
}
