/*
 * Declares the interface given the COM dispatch name IPmInventoryInformation, with two read-only
 * strings: the inventory information in XML form and a module version. It is also marked
 * ComVisible(false).
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// IPmInventoryInformationInternal Interface
    /// </summary>
    [Description("IPmInventoryInformationInternal Interface"), ComVisible(false), InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmInventoryInformation", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmInventoryInformationInternal
    {
        string XMLInventoryInformation { get; }

        string ModuleVersion { get; }

    } // end interface IPmInventoryInformationInternal
}
