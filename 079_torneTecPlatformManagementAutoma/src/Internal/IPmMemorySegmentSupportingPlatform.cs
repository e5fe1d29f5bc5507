/*
 * Gives a platform its IPmMemorySegments collection through one get-only property. The RapidPro
 * and XCPonCAN platform attributes list it as a base, and ComVisible(false) hides it from COM
 * export.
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
    public interface IPmMemorySegmentSupportingPlatform
    {
        IPmMemorySegments MemorySegments
        {
            [Description("")]
            get;
        }
    }
}
