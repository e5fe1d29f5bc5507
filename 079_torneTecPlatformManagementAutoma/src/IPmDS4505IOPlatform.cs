using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{

    /// <summary>
    /// Interface to access automation features of a platform of type <see cref="IOPlatformType.DS4505"/> or <see cref="IOPlatformType.DS4506"/>.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmDS4505IOPlatform
    {

        /// <summary>
        /// Returns a description for the specified channel.
        /// </summary>
        /// <param name="Channel">The channel. Can be 1 or 2.</param>
        [MethodOrigin(typeof(IPmDS4505IOPlatformInternal))]
        string ModuleDescription(int Channel);

        /// <summary>
        /// Gets the PHS bus address of this platform.
        /// </summary>
        [MethodOrigin(typeof(IPmDS4505IOPlatformInternal))]
        string PHSBusAddress
        {
            // This interface has no PortAddress, unlike the DS230x IO platform.
            get;
        }

        /// <summary>
        /// Returns the name of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string Name
        {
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
            // The type tells DS4505 from DS4506 behind this shared interface.
            get;
        }

        /// <summary>
        /// Returns the serial number of this IO platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIOPlatform))]
        string SerialNumber
        {
            // Returned as a string, the same as for the DS230x IO platform.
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
            // This interface has no real-time application members, unlike the DS230x IO platform.
            get;
        }

    }
}
