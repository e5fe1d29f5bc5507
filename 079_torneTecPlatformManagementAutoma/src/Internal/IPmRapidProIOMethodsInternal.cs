/*
 * Declares a single reset call for RapidPro IO channels, listed as a base of
 * IPmRapidProIOPlatformInternal.
 */
using System.ComponentModel;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    public interface IPmRapidProIOMethodsInternal
    {
        [Description("")]
        void ResetIOChannels();
    }
}
