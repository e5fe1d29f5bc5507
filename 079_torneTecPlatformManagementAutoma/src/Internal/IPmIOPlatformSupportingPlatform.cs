/*
 * Declares a single read-only IOPlatforms property returning IPmIOPlatforms. ComVisible(false)
 * hides it from COM, and unlike the generated dispatch interfaces it carries no
 * InterfaceDeclaration attribute.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmIOPlatformSupportingPlatform Interface
    /// </summary>
    [Description("IPmIOPlatformSupportingPlatform Interface"), ComVisible(false)]
    public interface IPmIOPlatformSupportingPlatform
    {
        IPmIOPlatforms IOPlatforms { get; }

    } // end interface IPmIOPlatformSupportingPlatform
}
