/*
 * Board status and identity data for COM clients. The first three members name
 * IPmMABXBoardDetailsInternal in their MethodOrigin, and the rest name IPmBoardDetailsBase. Every
 * member except PortAddress is read-only.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMABXBoardDetails
    {
        /// <summary>
        /// Temperatures, voltage and frequencies in this interface are plain doubles, and this
        /// interface does not fix their units.
        /// </summary>
        [MethodOrigin(typeof(IPmMABXBoardDetailsInternal))]
        double BoardTemperature
        {
            get;
        }

        [MethodOrigin(typeof(IPmMABXBoardDetailsInternal))]
        double BatteryVoltage
        {
            get;
        }

        [MethodOrigin(typeof(IPmMABXBoardDetailsInternal))]
        double ProcessorTemperature
        {
            get;
        }

        /// <summary>
        /// PortAddress is the only member here with a setter.
        /// </summary>
        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        int PortAddress
        {
            get;
            set;
        }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        string ProcessorType
        {
            get;
        }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        ProcessorState ProcessorState
        {
            get;
        }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        double ProcessorFrequency
        {
            get;
        }

        /// <summary>
        /// The serial number is an int here, unlike the string IPmLINInterface.SerialNumber.
        /// </summary>
        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        int SerialNumber
        {
            get;
        }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        string BoardVersion
        {
            get;
        }

        [MethodOrigin(typeof(IPmBoardDetailsBase))]
        double BusFrequency
        {
            get;
        }

    }
}
