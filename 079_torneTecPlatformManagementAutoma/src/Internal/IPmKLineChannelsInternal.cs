/*
 * Declares the COM dispatch interface named IPmKLineChannels, a read-only collection of K-Line
 * channels with a count, an enumerator and lookup through Item.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineChannels", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineChannelsInternal
    {
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Unlike the LIN channel collection, this one has no lookup by controller index.
        /// </summary>
        [Description("")]
        IPmKLineChannel Item(object Index);

    } // end of interface IPmKLineChannelsInternal
}
