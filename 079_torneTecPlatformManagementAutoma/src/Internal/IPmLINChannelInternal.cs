using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmLINChannel, a single LIN channel.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINChannelInternal
    {
        IPmLINInterface Interface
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
        /// Selects this channel without arguments.
        /// </summary>
        [Description("")]
        void Select();

    } // end of interface IPmLINChannelInternal
}
