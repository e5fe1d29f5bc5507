/*
 * Two-member enum telling whether an interface connection is over a bus or a network, with the
 * values 0 and 1 fixed for COM clients.
 */
namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.PropertyGrid;

    [ComVisible(true)]
    [Description("Connection Type Enumeration")]
    public enum InterfaceConnectionType
    {
        /// <summary>
        /// Bus is 0 and so is the default for any unassigned InterfaceConnectionType. An int 2
        /// coming from a script casts without error but names no member.
        /// </summary>
        [LocalizableEnumDescription(
            "IDS_ENUM_INTERFACE_CONNECTION_TYPE_BUS",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Bus = 0,

        [LocalizableEnumDescription(
            "IDS_ENUM_INTERFACE_CONNECTION_TYPE_NET",
            "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources",
            "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Net = 1
    }
}
