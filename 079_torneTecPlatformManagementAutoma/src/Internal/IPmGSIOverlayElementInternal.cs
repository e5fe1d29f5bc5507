using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    ///  Declaration of the Internal IPmGSIOverlayElement
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmGSIOverlayElement", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIOverlayElementInternal
    {
        /// <summary>
        ///  Gets an overlay element's name.
        /// </summary>
        string Name
        {
            // Read-only on this interface.
            [Description("")]
            get;
        } // end of ReadOnly Property Name

        /// <summary>
        ///  Pass the decision if a whole overlay element should be used in the final overlay.
        ///  You may also choose certain memory segments of an overlay element to be read out
        ///  from the ECU and be united with the others in the final offline calibration data
        ///  file.
        /// </summary>
        bool Assigned
        {
            // Read-only here even though the summary describes a decision; callers only observe
            // its value.
            [Description("")]
            get;
        } // end of ReadOnly Property Assigned

        /// <summary>
        ///  Gets an overlay element's overall size summed up from all its memory segments.
        /// </summary>
        int Size
        {
            // Typed int, so the summed size has to fit in an Int32.
            [Description("")]
            get;
        } // end of ReadOnly Property Size

        /// <summary>
        ///  Gets an overlay element's start address (lower bound) as the minimum address of
        ///  all its segments.
        /// </summary>
        int StartAddress
        {
            // Signed int address; addresses at 0x80000000 or above read as negative.
            [Description("")]
            get;
        } // end of ReadOnly Property StartAddress

        /// <summary>
        ///  Gets an overlay element's end address (upper bound) as the maximum address of all
        ///  its segments.
        /// </summary>
        int EndAddress
        {
            // Along with StartAddress, this bounds the segments but does not say whether gaps lie
            // between them.
            [Description("")]
            get;
        } // end of ReadOnly Property EndAddress

    } // end of interface IPmGSIOverlayElementInternal
}
