/*
 * Declares read-only board readings for the MABX platform under the public name
 * IPmMABXBoardDetails, and names IPmBoardDetailsBase as its listed base.
 * IPmMABXPlatformInternal.BoardDetails returns it.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMABXBoardDetailsInternal Interface
    /// </summary>
    [Description("IPmMABXBoardDetailsInternal Interface")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMABXBoardDetails", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfacesAttribute("IPmBoardDetailsBase")]
    public interface IPmMABXBoardDetailsInternal
    {
        /// <summary>
        /// All three values are get-only doubles, so nothing here writes to the board, and no unit
        /// is fixed by the declaration.
        /// </summary>
        double BoardTemperature { get; }
        double BatteryVoltage { get; }
        double ProcessorTemperature { get; }
    }
}
