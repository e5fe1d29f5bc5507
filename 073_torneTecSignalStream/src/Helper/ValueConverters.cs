/*
 * Get returns null for every base type.
 */
using torneTec.Common.DataTypes;
using System;
using System.Runtime.InteropServices;

namespace torneTec.SignalStream.Helper
{
    internal static class ValueConverters<TARGET>
    {
        public static Func<Memory<byte>, TARGET> Get(BaseType baseType)
        {
            return null;
        }

        public static class ValueConsertersDouble
        {
            /// <summary>
            /// Index 0 holds no converter; index 1 reinterprets the first byte of the buffer as a
            /// signed byte and widens it to double.
            /// </summary>
            static readonly Func<Memory<byte>, double>[] Converters = new Func<Memory<byte>, double>[]
            {
                null,
                bytes => MemoryMarshal.Cast<byte, sbyte>(bytes.Span)[0],
            };
        }
    }
}
