/*
 * Groups the time stamp options of the XCP settings for COM clients: a UseTimeStamps switch, an
 * integer Ticks value, and Size and Resolution chosen from the XCPTimeStampSize and
 * XCPTimeStampResolution enums. All four are read-write and tagged with
 * IPmXCPTimeStampSettingsInternal as origin.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPTimeStampSettings
    {
        [MethodOrigin(typeof(IPmXCPTimeStampSettingsInternal))]
        bool UseTimeStamps
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Ticks is a plain int, and no range is stated here.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPTimeStampSettingsInternal))]
        int Ticks
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPTimeStampSettingsInternal))]
        XCPTimeStampSize Size
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPTimeStampSettingsInternal))]
        XCPTimeStampResolution Resolution
        {
            [Description("")]
            get;
            set;
        }
    }
}
