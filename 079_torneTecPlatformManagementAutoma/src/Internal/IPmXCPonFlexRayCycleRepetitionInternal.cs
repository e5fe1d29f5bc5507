using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents the cycle repetition used within FlexRay cycles.
    /// This interface provides properties to determine the specific cycle repetition setting
    /// and the type of FlexRay LPDU item it applies to.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayCycleRepetition", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayCycleRepetitionInternal
    {
        /// <summary>
        /// Repetition cycle of the FlexRay cycle
        /// </summary>
        FlexRayCycleRepetitionCount Value { [Description("")] get; set; }

        /// <summary>
        /// Type of the FlexRay LPDU item
        /// </summary>
        FlexRayLPDUItemType Type { [Description("")] get; set; }
    }
}
