/*
 * Single dispatch view of a LIN monitoring platform. It combines LIN-specific members with members
 * whose MethodOrigin names IPmBasePlatform, IPmMeasurementPlatform and
 * IPmVariableDescriptionSupportingPlatform, so a COM client sees all of them on one object. From
 * here a client reaches channel selection and LIN settings, connects or disconnects, and reads the
 * connection, measurement and variable-description state.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINMonitoringPlatform
    {
        [MethodOrigin(typeof(IPmLINMonitoringPlatformInternal))]
        IPmLINInterfaceSelection InterfaceSelection
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINMonitoringPlatformInternal))]
        IPmLINSettings LINSettings
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Connect and Disconnect take no arguments and return nothing. ConnectionState is the
        /// member that reports the platform's connection state.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Connect();

        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Disconnect();

        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Type returns a PlatformType value, not a System.Type.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Typed as object, so COM sees it as a VARIANT and the caller gets no static type
        /// information; ActiveVariableDescription is typed the same way.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription
        {
            [Description("")]
            get;
        }

    }
}
