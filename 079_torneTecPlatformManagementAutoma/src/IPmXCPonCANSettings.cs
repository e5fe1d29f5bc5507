/*
 * Holds the CAN-specific XCP settings for COM clients: two read-only IPmCANIdentifier objects for
 * the master and the slave, and two read-write switches, SetDAQIdentifier and MAX_DLC_REQUIRED.
 * All four members are tagged with IPmXCPonCANSettingsInternal as origin.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonCANSettings
    {
        /// <summary>
        /// The identifier properties have no setter, so a script works with the returned
        /// IPmCANIdentifier object rather than replacing it.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonCANSettingsInternal))]
        IPmCANIdentifier MasterIdentifier
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPonCANSettingsInternal))]
        IPmCANIdentifier SlaveIdentifier
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPonCANSettingsInternal))]
        bool SetDAQIdentifier
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPonCANSettingsInternal))]
        bool MAX_DLC_REQUIRED
        {
            [Description("")]
            get;
            set;
        }
    }
}
