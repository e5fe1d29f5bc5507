/*
 * Declares a countable, enumerable collection of CAN channels with two lookups: Item takes an
 * untyped index, and ItemByControllerIndex takes a controller index.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCANChannels", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCANChannelsInternal
    {
        int Count { [Description("")] get; }
        [Description("")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Index is typed as object, so late-bound callers can pass a value of any type.
        /// </summary>
        [Description("")]
        IPmCANChannel Item(object Index);
        [Description("")]
        IPmCANChannel ItemByControllerIndex(int ControllerIndex);
    }
}
