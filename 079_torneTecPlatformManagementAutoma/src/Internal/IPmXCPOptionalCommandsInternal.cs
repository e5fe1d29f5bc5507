/*
 * Declares a read-only collection of IPmXCPOptionalCommand entries, reached through
 * IPmXCPSettingsAdvanced.OptionalCommands, with Count, lookup by command name, a non-generic
 * enumerator and Item by object index. Nothing here adds or removes commands; only each entry's
 * Enabled flag can be set.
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
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPOptionalCommands", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPOptionalCommandsInternal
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
        bool Contains(string Command);

        [Description("")]
        IPmXCPOptionalCommand Item(object Index);
    }
}
