namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using System;

    /// <summary>
    /// Defines different core values that can be built from consistent nodes.
    /// </summary>
    public enum ConsistentCoreValueType
    {
        /// <summary>
        /// No core value type. Reserved for future use.
        /// </summary>
        None = 0,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.Int32"/>
        /// and <c>HardwareType</c> <see cref="System.Byte"/>.
        /// </summary>
        CoreValueInt32ToByte = 1,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.Int32"/>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueInt32ToByteArray = 2,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <c>int[]</c>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueInt32ArrayToByteArray = 3,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.Double"/>
        /// and <c>HardwareType</c> <see cref="System.Byte"/>.
        /// </summary>
        CoreValueDoubleToByte = 4,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.Double"/>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueDoubleToByteArray = 5,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <c>double[]</c>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueDoubleArrayToByteArray = 6,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.String"/>
        /// and <c>HardwareType</c> <see cref="System.Byte"/>.
        /// </summary>
        CoreValueStringToByte = 7,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.String"/>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueStringToByteArray = 8,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <c>string[]</c>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueStringArrayToByteArray = 9,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.UInt64"/>
        /// and <c>HardwareType</c> <see cref="System.Byte"/>.
        /// </summary>
        CoreValueUInt64ToByte = 10,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.UInt64"/>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueUInt64ToByteArray = 11,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <c>UInt64[]</c>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueUInt64ArrayToByteArray = 12,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <see cref="System.Boolean"/>
        /// and <c>HardwareType</c> <see cref="System.Byte"/>.
        /// </summary>
        CoreValueBoolToByte = 13,

        /// <summary>
        /// <see cref="ConsistentCoreValue{UserType, HardwareType}"/> with <c>UserType</c> <c>bool[]</c>
        /// and <c>HardwareType</c> <c>byte[]</c>.
        /// </summary>
        CoreValueBoolArrayToByteArray = 14
    }
}
