/*
 * Gives a platform its variable descriptions and the active one. Both are get-only and typed
 * object, so callers must cast or late-bind to use them.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmVariableDescriptionSupportingPlatform Interface
    /// </summary>
    [Description("IPmVariableDescriptionSupportingPlatform Interface")]
    [ComVisible(false)]
    public interface IPmVariableDescriptionSupportingPlatform
    {
        object VariableDescriptions
        {
            [Description("")]
            get;
        }

        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }
    }
}
