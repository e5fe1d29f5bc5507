/*
 * A reference page location on a dispatch-only COM interface: an address and an address extension,
 * both read-write ints.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPReferencePage interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPReferencePage
    {
        /// <summary>
        /// Declared as a signed 32-bit int, so a 32-bit address with its top bit set appears as a
        /// negative value here.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPReferencePageInternal))]
        int Address
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Set independently of Address; no single member here sets both together.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPReferencePageInternal))]
        int AddressExtension
        {
            [Description("")]
            get;
            set;
        }
    }
}
