using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents the key slot usage for XCP on FlexRay,
    /// including the usage type and the associated slot identifier.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayKeySlotUsage", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayKeySlotUsageInternal
    {
        /// <summary>
        /// Defines the type of key slot
        /// </summary>
        FlexRayKeySlotUsageType Type { [Description("")] get; set; }

        /// <summary>
        /// specifies the slot ID of the key slot on the XCP master node
        /// </summary>
        int SlotIdentifier { [Description("")] get; set; }
    }
}
