using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    /// <summary>
    /// Interface to access automation features of a platform of type <see cref="IOPlatformType.DS2301"/> or <see cref="IOPlatformType.DS2302"/>.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS230xIOPlatform
    {

        /// <summary>
        /// Returns a description for the specified channel.
        /// </summary>
        /// <param name="Channel">The channel. Can be 1, 2 or 3.</param>
        [MethodOrigin(typeof(IPmDS230xIOPlatformInternal))]
        string ModuleDescription(int Channel);

        /// <summary>
        /// Returns the full real-time application path for the IO module assigned to the specified channel. Returns null/Nothing, if no real-time application assigned to the specified channel.
        /// </summary>
        /// <param name="Channel">The channel. Can be 1, 2 or 3.</param>
        [MethodOrigin(typeof(IPmDS230xIOPlatformInternal))]
        string GetRealTimeApplication(int Channel);

        /// <summary>
        /// Gets the PHS bus address of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS230xIOPlatformInternal))]
        string PHSBusAddress
        {
            // The PHS bus address is read-only here, while the port address below can be set.
            get;
        }

        /// <summary>
        /// Gets/sets the PHS bus port address of this IO platform. Can be 1 or 2.
        /// </summary>
        [MethodOrigin(typeof(IPmDS230xIOPlatformInternal))]
        int PortAddress
        {
            // The documented range is 1 or 2; this interface declares no check on other values.
            get; set;
        }

        /// <summary>
        /// Returns the name of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string Name
        {
            // Name and DisplayName are separate members, so scripts should not expect them to
            // match.
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the display name of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string DisplayName
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Returns the type of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        IOPlatformType Type
        {
            // The type is an IOPlatformType, so it can tell DS2301 from DS2302 behind this shared
            // interface.
            get;
        }

        /// <summary>
        /// Returns the serial number of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string SerialNumber
        {
            // Returned as a string here, unlike the integer serial number on the DS2510
            // identification interface.
            get;
        }

        /// <summary>
        /// Returns the board revision of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string BoardRevision
        {
            get;
        }

        /// <summary>
        /// Returns the description of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string Description
        {
            // This describes the whole IO platform; ModuleDescription gives the text for each
            // channel.
            get;
        }

        /// <summary>
        /// Loads the specified real-time application.
        /// </summary>
        /// <param name="ApplicationFullPath">The full path of the real-time application.</param>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void LoadRealtimeApplication(string ApplicationFullPath);

        /// <summary>
        /// Stops the real-time application.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        void StopRTP();

        /// <summary>
        /// Returns the real-time application of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationSupportingPlatform))]
        IPmRealTimeApplication RealTimeApplication
        {
            // Loading and stopping are separate methods; this property only returns the current
            // application.
            get;
        }

    }
}
