using System.Runtime.InteropServices;

namespace torneTec.Common.FeatureManager
{
    /// <summary>The frame's switchable features ("ProjectExperiment.Create", ...), a service of the host.</summary>
    [Guid("3C1E3F0A-6B52-4E4B-9A43-2F0D6E1B7C11")]
    public interface IDSFeatureManager
    {
        bool IsFeatureEnabled(string featureName);
    }
}
