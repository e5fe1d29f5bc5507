/// <summary>
/// Byte order and message helpers used by the hardware access layer
/// </summary>
internal static class CoreHelpers
{
    /// <summary>
    /// Reverses the byte order of a 32 bit value
    /// </summary>
    internal static uint SwapEndianness(uint number)
    {
        // Each half shifts a pair of bytes into its mirrored position, so 0xAABBCCDD becomes
        // 0xDDCCBBAA.
        return ((number & 0x0000FF00u) | (number << 16)) << 8 | ((number & 0x00FF0000u) | (number >> 16)) >> 8;
    }

    /// <summary>
    /// Builds a value from a byte sequence, starting with the last byte as the most significant one
    /// </summary>
    internal static uint BytesToUInt32Backward(byte[] byteSequence)
    {
        uint result = 0u;
        for (int index = byteSequence.Length - 1; index >= 0; index--)
        {
            // Bytes taken later end up less significant, so {0x01, 0x02} gives 0x0201. In an
            // unchecked context, sequences over four bytes keep only the first four. Empty input
            // returns 0.
            result = byteSequence[index] + result * 256u;
        }
        return result;
    }

    /// <summary>
    /// Builds a value from a byte sequence, starting with the first byte as the most significant one
    /// </summary>
    internal static uint BytesToUInt32Forward(byte[] byteSequence)
    {
        uint result = 0u;
        for (int index = 0; index < byteSequence.Length; index++)
        {
            // {0x01, 0x02} gives 0x0102. In an unchecked context, sequences over four bytes keep
            // only the last four.
            result = byteSequence[index] + result * 256u;
        }
        return result;
    }

    /// <summary>
    /// Reports a message
    /// </summary>
    internal static void ReportMessage(string message)
    {
    }
}
