/*
 * CAN bus timing settings exposed over dispatch-only COM. Three members write: the BaudRate
 * setter, the Samples setter and SetBitTimingRegister; every other timing value is get-only. Under
 * the CAN standard's bit-timing model, the read-only values (prescaler, both segments, jump width,
 * sample point and nominal bit time) together describe one bit in time quanta.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCANSettings interface exposes the following members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANSettings
    {
        /// <summary>
        /// BTR0 and BTR1 have getters only, so this call is the one member here that writes them,
        /// and it takes both bytes at once.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        void SetBitTimingRegister(
            byte BTR0, 
            byte BTR1);

        /// <summary>
        /// Settable as a plain int; this declaration fixes no unit and no valid range.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int BaudRate
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        byte BTR0
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        byte BTR1
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        torneTec.PlatformManagement.Automation.CANSampleCount Samples
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int SamplePoint
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// In the CAN standard, a nominal bit is one sync quantum plus BitTimeSegment1 plus
        /// BitTimeSegment2. With segments of 13 and 2 that makes 16 quanta, and the sample point
        /// falls after 14 of them, at 87.5 percent of the bit.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int NominalBitTime
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int Prescaler
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int SynchronizationJumpWidth
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int BitTimeSegment1
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANSettingsInternal))]
        int BitTimeSegment2
        {
            [Description("")]
            get;
        }
    }
}
