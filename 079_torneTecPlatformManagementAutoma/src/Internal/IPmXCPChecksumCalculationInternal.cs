/*
 * Declares checksum settings for XCP, reached through IPmXCPSettings.ChecksumCalculation: an
 * algorithm choice, a DLL full path, a block size limit and an on/off switch, all read-write.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPChecksumCalculation", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPChecksumCalculationInternal
    {
        XCPChecksumCalculationType Algorithm
        {
            [Description("")]
            get;
            set;
        }

        string ChecksumDLLFullPath
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Plain int, and the declaration does not bound it, so zero or negative values are not
        /// rejected here.
        /// </summary>
        int MAX_BLOCK_SIZE
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// The declaration does not link this flag to Algorithm, so an algorithm can be set while
        /// this stays false.
        /// </summary>
        bool UseChecksumCalculation
        {
            [Description("")]
            get;
            set;
        }
    }
}
