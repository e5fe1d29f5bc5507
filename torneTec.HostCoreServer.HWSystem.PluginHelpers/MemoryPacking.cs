/*
 * Converts parameter values to and from the raw bytes of module memory by type. Pack always fills
 * a buffer of the given size, and Unpack rebuilds a value of the requested type from such bytes.
 * Both sides must get the same size and range for a value to round-trip. Arrays recurse element by
 * element over equal byte shares.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace torneTec.HostCoreServer.Helpers
{
    /// <summary>
    /// The plain packing of a parameter value that has no Pack/Tidy method of its own: numbers
    /// little-endian in the allocated bytes, strings as ASCII, booleans as 0/1, a string of an
    /// item range as its index; arrays element by element, each in an equal share of the bytes.
    /// </summary>
    public static class MemoryPacking
    {
        public static byte[] Pack(object value, int size, IRange range)
        {
            if (value is Array array && !(value is byte[]))
            {
                // Integer division drops leftover bytes: 10 bytes for 3 elements gives shares of 3
                // and a 9-byte result. An empty array packs to no bytes.
                int share = array.Length == 0 ? 0 : size / array.Length;
                return array.Cast<object>().SelectMany(item => Pack(item, share, null)).ToArray();
            }

            byte[] result = new byte[size];
            if (value is string text)
            {
                if (range is ItemRange<string> items)
                {
                    // A text missing from the list packs index -1, which is all 0xFF bytes.
                    return Pack((long)items.List.IndexOf(text), size, null);
                }

                // At most size characters are written, non-ASCII characters become '?', and unused
                // bytes stay zero.
                Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, size), result, 0);
                return result;
            }

            long number = value is bool flag ? (flag ? 1 : 0)
                : value is double || value is float ? (long)Convert.ToDouble(value, CultureInfo.InvariantCulture)
                : value is ulong big ? (long)big
                : Convert.ToInt64(value ?? 0, CultureInfo.InvariantCulture);
            // Only the low bytes are kept, in BitConverter's machine order, so 300 in one byte
            // becomes 0x2C. A size above 8 leaves the extra bytes zero.
            Array.Copy(BitConverter.GetBytes(number), result, Math.Min(size, 8));
            return result;
        }

        public static object Unpack(byte[] memory, Type userType, IRange range, object current)
        {
            if (userType.IsArray)
            {
                Type elementType = userType.GetElementType();
                // Without a known non-empty array, the count is guessed from the element size: 8
                // bytes for int[] gives 2 elements.
                int count = current is Array known && known.Length > 0 ? known.Length : Math.Max(1, memory.Length / ElementSize(elementType));
                Array result = Array.CreateInstance(elementType, count);
                int share = memory.Length / count;
                for (int i = 0; i < count; i++)
                {
                    result.SetValue(Unpack(memory.Skip(i * share).Take(share).ToArray(), elementType, null, null), i);
                }

                return result;
            }

            byte[] wide = new byte[8];
            Array.Copy(memory, wide, Math.Min(memory.Length, 8));
            long number = BitConverter.ToInt64(wide, 0);
            // Shorter fields are sign-extended: one byte 0xFF reads 255, and minus 256 gives -1.
            if (memory.Length > 0 && memory.Length < 8 && (memory[memory.Length - 1] & 0x80) != 0 && userType != typeof(ulong) && userType != typeof(string))
            {
                number -= 1L << (8 * memory.Length);
            }

            if (userType == typeof(string))
            {
                if (range is ItemRange<string> items)
                {
                    int index = (int)BitConverter.ToInt64(wide, 0);
                    return index >= 0 && index < items.List.Count ? items.List[index] : string.Empty;
                }

                return Encoding.ASCII.GetString(memory).TrimEnd('\0');
            }

            if (userType == typeof(bool))
            {
                return number != 0;
            }

            // A ulong is read unsigned from all eight bytes. Other types go through
            // Convert.ChangeType, which throws OverflowException when the number does not fit.
            return userType == typeof(ulong) ? (object)BitConverter.ToUInt64(wide, 0) : Convert.ChangeType(number, userType, CultureInfo.InvariantCulture);
        }

        private static int ElementSize(Type elementType)
        {
            return elementType == typeof(bool) ? 1 : elementType == typeof(int) ? 4 : elementType == typeof(string) ? 1 : 8;
        }
    }
}
