/*
 * Declares XCP time stamp options, all read-write and reached through
 * IPmXCPSettingsAdvanced.TimeStampSettings: an on/off switch, a tick count, and enum values for
 * size and resolution.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPTimeStampSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPTimeStampSettingsInternal
    {
        bool UseTimeStamps
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Ticks and Resolution are separate properties, and no duration is derived from them here.
        /// </summary>
        int Ticks
        {
            [Description("")]
            get;
            set;
        }

        XCPTimeStampSize Size
        {
            [Description("")]
            get;
            set;
        }

        XCPTimeStampResolution Resolution
        {
            [Description("")]
            get;
            set;
        }
    }
}
