using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents a slot ID within the FlexRay configuration for XCPonFlexRay.
    /// Provides properties to retrieve the slot identifier value and its type.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRaySlotID", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRaySlotIDInternal
    {
        /// <summary>
        /// Slot ID identifying a slot within the FlexRay layout
        /// </summary>
        int Value { [Description("")] get; set; }

        /// <summary>
        /// Type of the FlexRay LPDU item
        /// </summary>
        FlexRayLPDUItemType Type { [Description("")] get; set; }
    }
}
