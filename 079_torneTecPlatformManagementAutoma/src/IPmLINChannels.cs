/*
 * Collection of LIN channels, returned both by IPmLINInterface.Channels and by
 * IPmLINInterfaceSelection.AvailableChannels. COM clients can count, enumerate or fetch an entry
 * by a general index, or fetch it by controller index.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINChannels
    {
        [MethodOrigin(typeof(IPmLINChannelsInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Index is typed Object, so a COM caller can pass any VARIANT, and the implementation
        /// decides which keys it accepts. ItemByControllerIndex, by contrast, takes a typed int.
        /// </summary>
        [MethodOrigin(typeof(IPmLINChannelsInternal))]
        [Description("")]
        IPmLINChannel Item(System.Object Index);

        /// <summary>
        /// Retrieves a LIN channel selected by its LIN-controller index.
        /// </summary>
        [MethodOrigin(typeof(IPmLINChannelsInternal))]
        [Description("")]
        IPmLINChannel ItemByControllerIndex(int ControllerIndex);

        [MethodOrigin(typeof(IPmLINChannelsInternal))]
        int Count
        {
            [Description("")]
            get;
        }

    }
}
