using System.Collections.Generic;
using Constants = torneTec.SessionManager.Licensing.Constants;

namespace torneTec.InstallationManager.Licensing.Models
{
    /// <summary>
    /// What the licence lists leave out.
    /// </summary>
    internal static class Licenses
    {
        internal static List<uint> HiddenProductCodes => Constants.HiddenProductCodes;
    }
}
