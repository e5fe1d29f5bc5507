/*
 * Declares one read-only slave identification entry: an int Type code and a string Identifier.
 * Entries are listed by IPmXCPSlaveIdentifications, and the meaning of each Type value is not
 * given here.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPSlaveIdentification", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSlaveIdentificationInternal
    {
        int Type
        {
            [Description("")]
            get;
        }

        string Identifier
        {
            [Description("")]
            get;
        }
    }
}
