/*
 * Declares the COM dispatch interface named IPmLINChecksumConfiguration, a collection of per-frame
 * checksum settings that can be counted, enumerated, searched by frame name and indexed.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINChecksumConfiguration", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINChecksumConfigurationInternal
    {
        [Description("")]
        int Count
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Count

        [Description("")]
        bool Contains(string FrameName);

        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Each item's checksum type is settable, though the collection itself declares no add or
        /// remove.
        /// </summary>
        [Description("")]
        IPmLINFrameChecksumConfiguration Item(object Index);

    } // end of interface IPmLINChecksumConfigurationInternal
}
