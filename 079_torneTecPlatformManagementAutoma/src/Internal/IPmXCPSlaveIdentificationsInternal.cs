/*
 * Declares a read-only collection of IPmXCPSlaveIdentification entries, returned by
 * IPmXCPECUInformation.SlaveIdentification, with Count, a non-generic enumerator and Item by
 * object index. It has no Contains, so finding an identifier means enumerating the entries and
 * comparing each Identifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPSlaveIdentifications", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSlaveIdentificationsInternal
    {
        [Description("")]
        int Count
        {
            [Description("")]
            get;
        }

        [Description("")]
        IEnumerator GetEnumerator();

        [Description("")]
        IPmXCPSlaveIdentification Item(object Index);
    }
}
