using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents a pool buffer used for microcontroller to microcontroller communication within a FlexRay cycle.
    /// This interface extends the base FlexRay buffer functionality by adding identifier and DAQ assignment capabilities.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayPoolBuffer", ComInterfaceType.InterfaceIsIDispatch)]
    [BaseInterfaces(new string[] { "IPmXCPonFlexRayBufferInternal" })]
    public interface IPmXCPonFlexRayPoolBufferInternal
    {
        /// <summary>
        /// Buffer ID used for microcontroller to microcontroller communication.
        /// </summary>
        int BufferIdentifier { [Description("")] get; set; }

        /// <summary>
        /// Assignment of DAQ packets to buffer
        /// </summary>
        FlexRayPacketAssignmentType DAQ { [Description("")] get; set; }
    }
}
