/*
 * Declares one read-only InventoryInformation property through which a platform hands out its
 * IPmInventoryInformation object; ComVisible(false) keeps the interface itself out of COM.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmInventoryInformationSupportingPlatform Interface
    /// </summary>
    [Description("IPmInventoryInformationSupportingPlatform Interface"), ComVisible(false)]
    public interface IPmInventoryInformationSupportingPlatform
    {
        IPmInventoryInformation InventoryInformation { get; }

    } // end interface IPmInventoryInformationSupportingPlatform
}
