using System;

namespace torneTec.HostCoreServer.HWSystem.Helpers
{
    /// <summary>Byte helpers for the name memory of the modules.</summary>
    public static class ByteHelper
    {
        /// <summary>
        /// Returns the bytes before the first fill byte (0x00 or the 0xFF of erased memory); neither
        /// is a byte of UTF-8 text.
        /// </summary>
        public static byte[] StripInvalidBytes(byte[] bytes)
        {
            int length = 0;
            while (length < bytes.Length && bytes[length] != 0x00 && bytes[length] != 0xFF)
            {
                length++;
            }

            byte[] result = new byte[length];
            Array.Copy(bytes, result, length);
            return result;
        }
    }
}
