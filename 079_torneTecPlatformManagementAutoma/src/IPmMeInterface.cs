/*
 * Presents one measurement interface of a device to COM scripts through IDispatch. Serial number,
 * name and comment are read-only strings, and Select is the only member that acts rather than
 * reads.
 */
using torneTec.Common.Metadata;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the device's measurement interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMeInterface
    {
        /// <summary>
        /// Select takes no arguments and returns nothing; a script can read the current choice back
        /// through SelectedInterface on IPmMeInterfaceSelection.
        /// </summary>
        [Description(""), MethodOrigin(typeof(IPmMeInterfaceInternal))]
        void Select();

        [MethodOrigin(typeof(IPmMeInterfaceInternal))]
        string SerialNumber
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmMeInterfaceInternal))]
        string Name
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmMeInterfaceInternal))]
        string Comment
        {
            [Description("")]
            get;
        }
    }
}
