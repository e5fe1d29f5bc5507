/*
 * Holds the byte-order settings for DAQ data: one enumeration value for the Motorola format and
 * one for the Intel format.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANbasedDAQSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANbasedDAQSettingsInternal
    {
        /// <summary>
        /// Each format has its own enum type, so a value of one cannot be assigned to the other
        /// without a cast.
        /// </summary>
        DAQMotorolaByteOrder MotorolaFormat { [Description("")] get; set; }
        DAQIntelByteOrder IntelFormat { [Description("")] get; set; }
    }
}
