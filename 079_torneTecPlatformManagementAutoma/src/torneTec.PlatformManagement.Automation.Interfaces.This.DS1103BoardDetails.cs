/*
 * Describes the board's processor and bus to COM clients. The temperature comes from the
 * board-specific internal interface, and the rest comes from IPmBoardDetailsBase.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1103BoardDetails
    {
        [MethodOrigin(typeof(IPmDS1103BoardDetailsInternal))]
        double ProcessorTemperature { get; }

        /// <summary>
        /// PortAddress is a signed 32-bit int and is the only settable member of this interface.
        /// </summary>
        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        int PortAddress { get; set; }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        string ProcessorType { get; }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        ProcessorState ProcessorState { get; }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        double ProcessorFrequency { get; }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        int SerialNumber { get; }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        string BoardVersion { get; }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        double BusFrequency { get; }
    }
}
