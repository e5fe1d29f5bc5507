using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents a FlexRay channel, describing both its value and its type.
    /// This interface provides properties to access the current channel value and the kind of FlexRay LPDU item.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayChannelInternal
    {
        /// <summary>
        /// Channel within the FlexRay cycle
        /// </summary>
        FlexRayChannel Value { [Description("")] get; set; }

        /// <summary>
        /// Type of the FlexRay LPDU item
        /// </summary>
        FlexRayLPDUItemType Type { [Description("")] get; set; }
    }
}
