/*
 * Declares four parameterless void operations a platform can offer, covering flash application
 * memory, flight recorder memory, nonvolatile data and flight recorder upload; ComVisible(false)
 * hides the interface from COM.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmFlightRecorderSupportingPlatform Interface
    /// </summary>
    [Description("IPmFlightRecorderSupportingPlatform Interface"), ComVisible(false)]
    public interface IPmFlightRecorderSupportingPlatform
    {
        void ClearFlashApplicationMemory();

        void ClearFlightRecorderMemory();

        void ClearNonvolatileData();

        void UploadFlightRecorderData();

    } // end interface IPmFlightRecorderSupportingPlatform
}
