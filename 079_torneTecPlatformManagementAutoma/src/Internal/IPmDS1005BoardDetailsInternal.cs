/*
 * Adds a processor temperature reading, typed as a double, to the board details base named
 * IPmBoardDetailsBase.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("IPmDS1005BoardDetailsInternal Interface")]
    [BaseInterfaces(new string[] { "IPmBoardDetailsBase" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmDS1005BoardDetails", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmDS1005BoardDetailsInternal
    {
        double ProcessorTemperature { get; }
    }
}
