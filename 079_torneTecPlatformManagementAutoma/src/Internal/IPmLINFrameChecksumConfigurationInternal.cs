using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// A frame's name and identifier are fixed; only its checksum type can be changed.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmLINFrameChecksumConfiguration", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINFrameChecksumConfigurationInternal
    {
        string FrameName
        {
            [Description("")]
            get;
        } // end of ReadOnly Property FrameName

        int FrameIdentifier
        {
            [Description("")]
            get;
        } // end of ReadOnly Property FrameIdentifier

        /// <summary>
        /// Writable; it takes a LINChecksumType value.
        /// </summary>
        LINChecksumType ChecksumType
        {
            [Description("")]
            get;
            set;
        } // end of Property ChecksumType

    } // end of interface IPmLINFrameChecksumConfigurationInternal
}
