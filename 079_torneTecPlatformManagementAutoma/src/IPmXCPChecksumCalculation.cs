namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to settings related to the checksum calculation algorithmus.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPChecksumCalculation
    {
        /// <summary>
        /// This property specifies the checksum calculation algorithm that should be used.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPChecksumCalculationInternal))]
        XCPChecksumCalculationType Algorithm { [Description("")] get; set; }

        /// <summary>
        /// This property specifies the path to the DLL file which is used for checksum calculation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Setting an empty string results to an error.
        /// </para>
        /// </remarks>
        [MethodOrigin(typeof(IPmXCPChecksumCalculationInternal))]
        string ChecksumDLLFullPath { [Description("")] get; set; }

        /// <summary>
        /// Determines the size of the data block (in bytes) used for checksum calculation.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPChecksumCalculationInternal))]
        int MAX_BLOCK_SIZE { [Description("")] get; set; }

        /// <summary>
        /// This property specifies whether a checksum should be calculated for one or more entities (platform only).
        /// </summary>
        [MethodOrigin(typeof(IPmXCPChecksumCalculationInternal))]
        bool UseChecksumCalculation { [Description("")] get; set; }
    }
}
