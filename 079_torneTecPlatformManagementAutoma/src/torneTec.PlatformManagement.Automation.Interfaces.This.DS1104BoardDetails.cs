/*
 * Describes the board's processor and bus to COM clients. Unlike the DS1006 and DS1103 versions,
 * it has no temperature or port address, every member comes from the board's own internal
 * interface, and all members are read-only.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1104BoardDetails
    {
        /// <summary>
        /// ProcessorState is an enum and the two frequencies are doubles; SerialNumber is a signed
        /// 32-bit int.
        /// </summary>
        [MethodOrigin(typeof(IPmDS1104BoardDetailsInternal))]
        string ProcessorType { get; }

        [MethodOrigin(typeof(IPmDS1104BoardDetailsInternal))]
        ProcessorState ProcessorState { get; }

        [MethodOrigin(typeof(IPmDS1104BoardDetailsInternal))]
        double ProcessorFrequency { get; }

        [MethodOrigin(typeof(IPmDS1104BoardDetailsInternal))]
        int SerialNumber { get; }

        [MethodOrigin(typeof(IPmDS1104BoardDetailsInternal))]
        string BoardVersion { get; }

        [MethodOrigin(typeof(IPmDS1104BoardDetailsInternal))]
        double BusFrequency { get; }
    }
}
