/*
 * List of per-frame LIN checksum settings, reached through IPmLINSettings.ChecksumCalculation.
 * Each entry is an IPmLINFrameChecksumConfiguration. Contains takes a frame name, so a client can
 * test for a frame before fetching it with Item or walking the list.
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
    public interface IPmLINChecksumConfiguration
    {
        [MethodOrigin(typeof(IPmLINChecksumConfigurationInternal))]
        [Description("Checks whether a checksum configuration belonging to a LIN frame exists in this checksum configuration list or not.")]
        bool Contains(string FrameName);

        /// <summary>
        /// Because GetEnumerator is public and returns IEnumerator, COM scripting clients can
        /// iterate the entries with For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmLINChecksumConfigurationInternal))]
        [Description("")]
        System.Collections.IEnumerator GetEnumerator();

        [MethodOrigin(typeof(IPmLINChecksumConfigurationInternal))]
        [Description("")]
        IPmLINFrameChecksumConfiguration Item(System.Object Index);

        [MethodOrigin(typeof(IPmLINChecksumConfigurationInternal))]
        [Description("")]
        int Count
        {
            [Description("")]
            get;
        }

    }
}
