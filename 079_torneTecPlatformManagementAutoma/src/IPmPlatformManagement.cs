/*
 * Serves as the top COM scripting object for platform management. It hands out the platform
 * collection and the platform seekers, holds the resynchronization switch and rate and the
 * parameter-balancing option, and can refresh the hardware connections of configured platforms.
 * Unlike the platform interfaces, its members carry no MethodOrigin attribute.
 */
using torneTec.Common.Metadata;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// IXAPlatformManagement Interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true), Description("IXAPlatformManagement Interface")]
    public interface IPmPlatformManagement
    {
        IPmPlatforms Platforms
        {
            [Description("Returns the platform collection.")]
            get;
        }

        IPmPlatformSeekers PlatformSeekers
        {
            [Description("Returns the platform seeker.")]
            get;
        }

        bool ResynchronizationEnabled
        {
            [Description("Enables or disables synchronization.")]
            get;
            set;
        }

        /// <summary>
        /// The rate is a plain int with a getter and setter; this interface states no unit or
        /// allowed range for it.
        /// </summary>
        int ResynchronizationRate
        {
            [Description("Gets or sets the resynchronization rate.")]
            get;
            set;
        }

        bool BalanceConnectedParametersOnly
        {
            [Description("Enable or disable balancing of connected parameters only.")]
            get;
            set;
        }

        [Description("Refresh hardware connections of configured platforms")]
        void RefreshConfiguration();
    }
}
