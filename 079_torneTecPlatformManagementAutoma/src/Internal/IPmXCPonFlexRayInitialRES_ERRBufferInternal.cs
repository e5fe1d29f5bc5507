using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents an initial RES_ERR buffer used in a FlexRay cycle.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayInitialRES_ERRBuffer", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmXCPonFlexRayBufferInternal" })]
    public interface IPmXCPonFlexRayInitialRES_ERRBufferInternal
    {
        /// <summary>
        /// Assignment of DAQ packets to buffer
        /// </summary>
        FlexRayPacketAssignmentType DAQ { [Description("")] get; set; }
    }
}
