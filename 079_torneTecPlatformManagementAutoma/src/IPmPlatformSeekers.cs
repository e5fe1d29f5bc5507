/*
 * Gives COM scripts one seeker object per platform kind through eight read-only properties. Each
 * property is typed Object, so a seeker's own members are reached only by late binding.
 */
using torneTec.Common.Metadata;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// IPmPlatformSeekers Interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true), Description("IPmPlatformSeekers Interface")]
    public interface IPmPlatformSeekers
    {
        /// <summary>
        /// Supporting another platform kind here means adding another Object property. Renaming an
        /// existing one breaks scripts that reach it by name.
        /// </summary>
        Object DS1005
        {
            [Description("")]
            get;
        }

        Object DS1006
        {
            [Description("")]
            get;
        }

        Object DS1103
        {
            [Description("")]
            get;
        }

        Object DS1104
        {
            [Description("")]
            get;
        }

        Object DS2510
        {
            [Description("")]
            get;
        }

        Object MABX
        {
            [Description("")]
            get;
        }

        Object MultiProcessor
        {
            [Description("")]
            get;
        }

        Object RapidPro
        {
            [Description("")]
            get;
        }
    }
}
