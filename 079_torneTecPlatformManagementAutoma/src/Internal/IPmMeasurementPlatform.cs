/*
 * Exposes a single read-only MeasurementState. All five platform attributes in this document name
 * it as a base, and ComVisible(false) keeps it out of COM type export.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmMeasurementPlatform Interface
    /// </summary>
    [Description("IPmMeasurementPlatform Interface")]
    [ComVisible(false)]
    public interface IPmMeasurementPlatform
    {
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }
    }
}
