namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to the RapidPROIO's general external scripting settings.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmRapidProIOGeneralSettings
    {
        /// <summary>
        /// Determines whether a platform's current status information is displayed in torneTec
        /// VEOS Console.
        /// <para/>
        /// <b>true:</b> Information about the platform's status is displayed in torneTec VEOS
        /// Console.
        /// <para/>
        /// <b>false:</b> otherwise.
        /// </summary>
        [MethodOrigin(typeof(IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation { get; set; }
    }
}
