/*
 * Read-only ECU information over dispatch-only COM: identifier strings, the page concept, and
 * three state or resource objects, none of them with a setter. Most members are tagged with
 * IPmCCPECUInformationInternal, while EPK_Image and EPK_A2L come from
 * IPmECUInformationBaseInternal. IPmCCPPlatform redeclares every member here with the same
 * origins, so a change to one declaration has to be repeated in the other.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPECUInformation interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPECUInformation
    {
        /// <summary>
        /// One of three EPK strings on this interface; the other two, EPK_Image and EPK_A2L, have a
        /// different internal origin.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        string EPK_ECU
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Returns the PageConcept value, not the IPmCCPPageConcept object that holds the working
        /// and reference pages.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.PageConcept PageConcept
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        string SlaveIdentification
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// SessionStates, ResourceProtectionStates and Resources return further dispatch objects,
        /// so a client chains property gets to reach their contents.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPSessionStates SessionStates
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPResourceProtectionStates ResourceProtectionStates
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPECUInformationInternal))]
        torneTec.PlatformManagement.Automation.IPmCCPResources Resources
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmECUInformationBaseInternal))]
        string EPK_Image
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmECUInformationBaseInternal))]
        string EPK_A2L
        {
            [Description("")]
            get;
        }
    }
}
