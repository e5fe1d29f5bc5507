/*
 * The COM surface of a CAN monitoring platform, declared dispatch-only and flattened from several
 * internal interfaces into one list. The CAN-specific parts (interface selection, CAN settings and
 * DAQ settings) are tagged with IPmCANMonitoringPlatformInternal. After them come the
 * base-platform members, the measurement state and the variable descriptions. COM interop exports
 * only an interface's own members, not those of .NET base interfaces, so every member a script
 * should see is declared here directly. The three settings properties return further dispatch
 * objects, so a client reaches individual settings by chaining property gets.
 */
#pragma warning disable 1591

namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The torneTec.PlatformManagement.Automation.IPmCANMonitoringPlatform interface exposes the following
    /// members:
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), 
    ComVisible(true)]
    public interface IPmCANMonitoringPlatform
    {
        /// <summary>
        /// There is no setter, so this interface cannot replace the selection object; any change
        /// has to go through the returned object itself.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANMonitoringPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Returns the IPmCANSettings object, whose BaudRate, Samples and SetBitTimingRegister are
        /// its writable bit-timing members.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANMonitoringPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCANSettings CANSettings
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Returns the IPmCANbasedDAQSettings object that holds the Motorola and Intel byte-order
        /// choices.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmCANMonitoringPlatformInternal))]
        torneTec.PlatformManagement.Automation.IPmCANbasedDAQSettings DAQSettings
        {
            [Description("")]
            get;
        }
        /// <summary>
        /// Connect and Disconnect take no arguments and return nothing, so on this interface
        /// ConnectionState is the member to read to see whether a call took effect.
        /// </summary>
        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        void Connect();

        [Description("")]
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        void Disconnect();

        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        string Name
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Read-only here; Connect and Disconnect are the members this interface offers for
        /// changing the connection.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        torneTec.PlatformManagement.Automation.ConnectionState ConnectionState
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        torneTec.PlatformManagement.Automation.Capabilities Capabilities
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmBasePlatform))]
        torneTec.PlatformManagement.Automation.PlatformType Type
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmMeasurementPlatform))]
        torneTec.PlatformManagement.Automation.MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }
        
        /// <summary>
        /// Typed as object, so a script receives a plain VARIANT and must know the runtime type to
        /// use it. ActiveVariableDescription below is typed the same way.
        /// </summary>
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            [Description("")]
            get;
        }
        
        [torneTec.Common.Types.InterfaceGenerator.MethodOrigin(typeof(torneTec.PlatformManagement.Automation.Internal.IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }
    }
}
