/*
 * Declares one optional XCP command as a read-only name with a read-write Enabled flag. Entries
 * come from IPmXCPOptionalCommands, so a command is switched by finding it there and setting
 * Enabled.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPOptionalCommand", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPOptionalCommandInternal
    {
        string Name
        {
            [Description("")]
            get;
        }

        bool Enabled
        {
            [Description("")]
            get;
            set;
        }
    }
}
