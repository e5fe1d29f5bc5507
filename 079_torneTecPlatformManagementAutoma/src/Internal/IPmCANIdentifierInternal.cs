/*
 * Holds a CAN identifier as a readable and writable integer value, with a flag for the extended
 * form.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANIdentifier", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANIdentifierInternal
    {
        /// <summary>
        /// Both properties are settable, so callers change an identifier in place rather than
        /// replacing it.
        /// </summary>
        int Value { [Description("")] get; set; }
        bool Extended { [Description("")] get; set; }
    }
}
