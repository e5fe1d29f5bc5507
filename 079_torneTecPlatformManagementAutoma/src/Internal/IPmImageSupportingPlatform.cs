using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmImageSupportingPlatform Interface
    /// </summary>
    [Description("IPmImageSupportingPlatform Interface"), ComVisible(false)]
    public interface IPmImageSupportingPlatform
    {
        /// <summary>
        /// Gets the path to the ECU image file
        /// </summary>
        string ECUImageFullPath { [Description("Gets the path to the ECU image file")] get; }

    } // end interface IPmImageSupportingPlatform
}
