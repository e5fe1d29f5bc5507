/*
 * A page concept shown over dispatch-only COM as two read-only objects, a working page and a
 * reference page.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPPageConcept interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPPageConcept
    {
        /// <summary>
        /// Only the object can be fetched; this interface cannot replace which object is the
        /// working page.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPPageConceptInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPWorkingPage WorkingPage
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Returns an IPmCCPReferencePage, whose Address and AddressExtension are read-write.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPPageConceptInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPReferencePage ReferencePage
        {
            [Description("")]
            get;
        }
    }
}
