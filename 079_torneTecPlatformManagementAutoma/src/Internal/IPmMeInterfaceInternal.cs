/*
 * Declares one entry of the list returned by IPmMeInterfaces, with a read-only serial number, name
 * and comment, plus Select.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmMeInterface", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmMeInterfaceInternal
    {
        string SerialNumber
        {
            [Description("")]
            get;
        }

        string Name
        {
            [Description("")]
            get;
        }

        string Comment
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Takes no argument, so the entry chosen is the one Select is called on.
        /// IPmMeInterfaceSelection.SelectedInterface exposes a selected entry of this same type.
        /// </summary>
        [Description("")]
        void Select();
    }
}
