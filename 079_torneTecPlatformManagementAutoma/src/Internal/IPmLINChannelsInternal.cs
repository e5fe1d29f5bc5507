/*
 * Declares the COM dispatch interface named IPmLINChannels, a read-only collection of LIN channels
 * that can be counted, enumerated and looked up by an object key or by controller index.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINChannels", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINChannelsInternal
    {
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmLINChannel Item(object Index);

        /// <summary>
        /// Looks up by an int, the same type as a LIN channel's ControllerIndex property.
        /// </summary>
        [Description("")]
        IPmLINChannel ItemByControllerIndex(int ControllerIndex);

    } // end of interface IPmLINChannelsInternal
}
