/*
 * Declares block transfer options for XCP, reached through
 * IPmXCPSettingsAdvanced.CommunicationModes: two read-write mode switches plus two int limits
 * named after master block mode.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPCommunicationModes", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPCommunicationModesInternal
    {
        bool SLAVE_BLOCK_MODE
        {
            [Description("")]
            get;
            set;
        }

        bool MASTER_BLOCK_MODE
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// This limit and MASTER_BLOCK_MODE_MIN_ST are independent properties, and setting them
        /// does not turn on MASTER_BLOCK_MODE in this declaration.
        /// </summary>
        int MASTER_BLOCK_MODE_MAX_BS
        {
            [Description("")]
            get;
            set;
        }

        int MASTER_BLOCK_MODE_MIN_ST
        {
            [Description("")]
            get;
            set;
        }
    }
}
