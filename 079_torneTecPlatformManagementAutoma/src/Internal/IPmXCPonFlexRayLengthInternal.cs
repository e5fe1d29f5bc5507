using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents the length of a LPDU within the FlexRay configuration for XCPonFlexRay.
    /// This interface provides properties to retrieve the length value and its type.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayLength", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayLengthInternal
    {
        /// <summary>
        /// Length of the buffer / packet
        /// </summary>
        int Value { [Description("")] get; set; }

        /// <summary>
        /// Type of the FlexRay LPDU item
        /// </summary>
        FlexRayLPDUItemType Type { [Description("")] get; set; }
    }
}
