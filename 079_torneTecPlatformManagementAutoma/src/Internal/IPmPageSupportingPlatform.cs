/*
 * Exposes three get-only page handles of type IPmPlatformPage: active, reference and working.
 * Which page is active is decided by the implementation. IPmXCPMethodsInternal declares copy calls
 * named after the reference and working pages.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmPageSupportingPlatform Interface
    /// </summary>
    [Description("IPmPageSupportingPlatform Interface")]
    [ComVisible(false)]
    public interface IPmPageSupportingPlatform
    {
        IPmPlatformPage ActivePage
        {
            [Description("Returns the active page.")]
            get;
        }

        IPmPlatformPage ReferencePage
        {
            [Description("Returns the reference page.")]
            get;
        }

        IPmPlatformPage WorkingPage
        {
            [Description("Returns the reference page.")]
            get;
        }
    }
}
