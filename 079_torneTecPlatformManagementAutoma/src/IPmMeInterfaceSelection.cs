using torneTec.Common.Metadata;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the selection and configuration object of a device's measurement interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmMeInterfaceSelection
    {
        /// <summary>
        /// AvailableInterfaces is the collection from which an entry is picked with its Select
        /// method.
        /// </summary>
        [MethodOrigin(typeof(IPmMeInterfaceSelectionInternal))]
        IPmMeInterfaces AvailableInterfaces
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Reflects the interface last chosen with Select.
        /// </summary>
        [MethodOrigin(typeof(IPmMeInterfaceSelectionInternal))]
        IPmMeInterface SelectedInterface
        {
            [Description("")]
            get;
        }
    }
}
