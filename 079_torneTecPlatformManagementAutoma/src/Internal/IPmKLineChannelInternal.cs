using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmKLineChannel, a single K-Line channel on an interface.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmKLineChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineChannelInternal
    {
        IPmKLineInterface Interface
        {
            [Description("")]
            get;
        } // end of ReadOnly Property Interface

        int ControllerIndex
        {
            [Description("")]
            get;
        } // end of ReadOnly Property ControllerIndex

        /// <summary>
        /// Selects this channel with no arguments; the channel already identifies itself.
        /// </summary>
        [Description("")]
        void Select();

    } // end of interface IPmKLineChannelInternal
}
