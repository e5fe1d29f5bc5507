/*
 * Represents one LIN channel for dispatch clients. It links back to the interface that owns it,
 * reports its controller index and offers a parameterless Select.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINChannel
    {
        [MethodOrigin(typeof(IPmLINChannelInternal))]
        [Description("")]
        void Select();

        [MethodOrigin(typeof(IPmLINChannelInternal))]
        IPmLINInterface Interface
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// This property is read-only here. IPmLINChannels.ItemByControllerIndex looks channels up
        /// by the same kind of int value.
        /// </summary>
        [MethodOrigin(typeof(IPmLINChannelInternal))]
        int ControllerIndex
        {
            [Description("")]
            get;
        }

    }
}
