namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to settings related to the communication between the platform and
    /// ECU via XCP.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPCommunicationModes
    {
        /// <summary>
        /// This property is used to switch on the slave block mode.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPCommunicationModesInternal))]
        bool SLAVE_BLOCK_MODE { [Description("")] get; set; } 

        /// <summary>
        /// This property is used to switch on the master block mode.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPCommunicationModesInternal))]
        bool MASTER_BLOCK_MODE { [Description("")] get; set; }

        /// <summary>
        /// This property specifies the master block mode's maximum block size.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPCommunicationModesInternal))]
        int MASTER_BLOCK_MODE_MAX_BS { [Description("")] get; set; }

        /// <summary>
        /// This property specifies the minimum separation time between CTOs within blocks in the master block mode.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPCommunicationModesInternal))]
        int MASTER_BLOCK_MODE_MIN_ST { [Description("")] get; set; }
    }
}
