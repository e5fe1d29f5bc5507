using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    ///  Declaration of the Internal IPmGSIOverlayManagement
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGSIOverlayManagement", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIOverlayManagementInternal
    {
        /// <summary>
        ///  Gets or sets if overlay management should be in use when downloading a calibration
        ///  data file.
        /// </summary>
        bool UseOverlayManagement
        {
            // Writable; it decides whether the overlay is applied when a calibration data file is
            // downloaded.
            [Description("")]
            get;
            set;
        } // end of Property UseOverlayManagement

        /// <summary>
        ///  Gets the overlay management configuration.
        /// </summary>
        IPmGSIOverlayElements OverlayElements
        {
            // Read-only and filled by scanning, not by the caller.
            [Description("")]
            get;
        } // end of ReadOnly Property OverlayElements

    } // end of interface IPmGSIOverlayManagementInternal
}
