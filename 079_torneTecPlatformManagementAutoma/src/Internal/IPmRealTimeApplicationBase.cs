/*
 * Declares the read-only identity of a real-time application: full path, name and build time.
 * ComVisible(false) keeps it out of COM export.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmRealTimeApplicationBase Interface
    /// </summary>
    [Description("IPmRealTimeApplicationBase Interface")]
    [ComVisible(false)]
    public interface IPmRealTimeApplicationBase
    {
        string FullPath
        {
            get;
        }

        string Name
        {
            get;
        }

        /// <summary>
        /// The declaration fixes no DateTime kind, so build times may be local or UTC.
        /// </summary>
        DateTime BuildDateTime
        {
            get;
        }
    }
}
