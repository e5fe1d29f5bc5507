/*
 * Models a FlexRay slot identifier as a settable integer value paired with a settable item type.
 * Both are exposed to late-bound scripts through a dispatch-only COM interface.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRaySlotID
    {
        /// <summary>
        /// Value is an unconstrained int here, and Type is an enum that scripts set as its integer.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPonFlexRaySlotIDInternal))]
        int Value
        {
            [Description("")]
            get;
            set;
        }
        [MethodOrigin(typeof(IPmXCPonFlexRaySlotIDInternal))]
        FlexRayLPDUItemType Type
        {
            [Description("")]
            get;
            set;
        }
    }
}
