/*
 * Checksum calculation settings on a dispatch-only COM interface: an on/off switch, an algorithm
 * choice, a path to a checksum DLL and a maximum block size, all read-write.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCCPChecksumCalculation interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCCPChecksumCalculation
    {
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPChecksumCalculationInternal))]
        torneTec.PlatformManagement.Automation.CCPChecksumCalculationType Algorithm
        {
            [Description("")]
            get;
            set;
        }
        
        /// <summary>
        /// Held as a full path string; this declaration places no check on the path.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPChecksumCalculationInternal))]
        string ChecksumDLLFullPath
        {
            [Description("")]
            get;
            set;
        }
        
        /// <summary>
        /// A plain int with no range or unit fixed here, so the type itself does not exclude zero
        /// or negative values.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPChecksumCalculationInternal))]
        int MaximumBlockSize
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCCPChecksumCalculationInternal))]
        bool UseChecksumCalculation
        {
            // The setter is declared before the getter. Accessor order has no effect, and the
            // Description attribute applies to the getter only.
            set;
            [Description("")]
            get;
        }
    }
}
