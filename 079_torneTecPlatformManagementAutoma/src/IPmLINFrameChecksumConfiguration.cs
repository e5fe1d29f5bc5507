/*
 * Checksum setting for a single LIN frame. The frame's name and identifier are read-only, and the
 * checksum type is the only value a client can change.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINFrameChecksumConfiguration
    {
        [MethodOrigin(typeof(IPmLINFrameChecksumConfigurationInternal))]
        string FrameName
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// The identifier is a plain int held next to the name, and this interface enforces no
        /// range on it.
        /// </summary>
        [MethodOrigin(typeof(IPmLINFrameChecksumConfigurationInternal))]
        int FrameIdentifier
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmLINFrameChecksumConfigurationInternal))]
        LINChecksumType ChecksumType
        {
            [Description("")]
            get;
            set;
        }

    }
}
