/*
 * Declares two read-write switches: one for a variable observer and one for observing measurements
 * online. ComVisible(false) keeps it out of COM export, and the declaration does not link the two
 * flags.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmObserverSupportingPlatform Interface
    /// </summary>
    [Description("IPmObserverSupportingPlatform Interface")]
    [ComVisible(false)]
    public interface IPmObserverSupportingPlatform
    {
        bool EnableVariableObserver
        {
            [Description("TODO: Add scripting description here.")]
            get;
            set;
        }

        bool EnableObserveMeasurementsOnline
        {
            get;
            set;
        }
    }
}
