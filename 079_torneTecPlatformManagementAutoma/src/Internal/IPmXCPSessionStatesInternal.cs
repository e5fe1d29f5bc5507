/*
 * Exposes five read-only ECUStateFlag values for XCP session state, returned by
 * IPmXCPECUInformation.SessionStates. Each flag has its own getter, and no combined read is
 * offered.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPSessionStates", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSessionStatesInternal
    {
        ECUStateFlag STORE_CAL_REQ
        {
            [Description("")]
            get;
        }

        ECUStateFlag STORE_DAQ_REQ
        {
            [Description("")]
            get;
        }

        ECUStateFlag CLEAR_DAQ_REQ
        {
            [Description("")]
            get;
        }

        ECUStateFlag DAQ_RUNNING
        {
            [Description("")]
            get;
        }

        ECUStateFlag RESUME
        {
            [Description("")]
            get;
        }
    }
}
