/*
 * Exposes one slave identification entry to COM clients as a read-only pair: an integer Type and a
 * string Identifier, both tagged with IPmXCPSlaveIdentificationInternal as origin. Neither
 * property has a setter, so scripts cannot change an entry.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSlaveIdentification
    {
        [MethodOrigin(typeof(IPmXCPSlaveIdentificationInternal))]
        int Type
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSlaveIdentificationInternal))]
        string Identifier
        {
            [Description("")]
            get;
        }
    }
}
