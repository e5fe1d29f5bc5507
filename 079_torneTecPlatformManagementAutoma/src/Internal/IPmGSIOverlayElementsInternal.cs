using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    ///  Declaration of the Internal IPmGSIOverlayElements
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGSIOverlayElements", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIOverlayElementsInternal
    {
        /// <summary>
        ///  Gets the number of elements as returned by an overlay detection scan via
        ///  IPmGSIPlatform.OverlayManagement.OverlayElements.
        /// </summary>
        [Description("")]
        int Count
        {
            // Reflects the most recent overlay scan.
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        /// <summary>
        ///  Gets an enumerator for overlay element configuration.
        /// </summary>
        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        ///  Gets an overlay element.
        /// </summary>
        [Description("")]
        IPmGSIOverlayElement Item(object Index);

    } // end of interface IPmGSIOverlayElementsInternal
}
