/*
 * Lists a FlexRay communication controller's properties to COM clients: GetEnumerator lets them
 * iterate, Item returns one property and Count gives the number of entries.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// The collection of the properties of a FlexRay communication controller.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRayCommunicationControllerSettings
    {
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayCommunicationControllerSettingsInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Index is typed object so that a COM caller can pass any variant; which kinds are
        /// accepted lies with the implementation.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmFlexRayCommunicationControllerSettingsInternal))]
        IPmFlexRayCommunicationControllerProperty Item(object Index);

        [MethodOrigin(typeof(IPmFlexRayCommunicationControllerSettingsInternal))]
        int Count { [Description("")] get; }
    }
}
