/*
 * Two parameterless void actions on the ECU, exposed over dispatch-only COM. IPmCCPPlatform
 * redeclares both with the same origin.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPMethodes interface exposes the following members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPMethodes
    {
        /// <summary>
        /// Neither method takes arguments or returns a value, so no status comes back from the call
        /// itself; COM interop turns any thrown exception into an error HRESULT for the caller.
        /// </summary>
        [Description("TODO: Add scripting description here.")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPMethodesInternal))]
        void ActivateDataPageFreezing();

        [Description("TODO: Add scripting description here.")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPMethodesInternal))]
        void PrepareECUForQuickStart();
    }
}
