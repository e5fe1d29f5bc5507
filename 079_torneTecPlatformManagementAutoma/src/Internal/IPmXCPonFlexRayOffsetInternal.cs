using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents the offset within the FlexRay cycle for XCPonFlexRay.
    /// This interface provides properties to access the offset value and its type.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayOffset", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayOffsetInternal
    {
        /// <summary>
        /// Value of the offset
        /// </summary>
        int Value { [Description("")] get; set; }

        /// <summary>
        /// Type of the FlexRay LPDU item
        /// </summary>
        FlexRayLPDUItemType Type { [Description("")] get; set; }
    }
}
