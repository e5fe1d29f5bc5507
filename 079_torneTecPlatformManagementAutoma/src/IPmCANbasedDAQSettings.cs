/*
 * Two byte-order settings for DAQ data on CAN, exposed as read-write enum-typed properties on a
 * dispatch-only COM interface.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCANbasedDAQSettings interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANbasedDAQSettings
    {
        /// <summary>
        /// MotorolaFormat and IntelFormat use separate types, DAQMotorolaByteOrder and
        /// DAQIntelByteOrder, so in C# a value of one cannot be assigned to the other without a
        /// cast.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANbasedDAQSettingsInternal))]
        torneTec.PlatformManagement.Automation.DAQMotorolaByteOrder MotorolaFormat
        {
            [Description("")]
            get;
            set;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANbasedDAQSettingsInternal))]
        torneTec.PlatformManagement.Automation.DAQIntelByteOrder IntelFormat
        {
            [Description("")]
            get;
            set;
        }
    }
}
