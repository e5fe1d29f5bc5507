using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes an interface to access channel data.
    /// </summary>
    /// Do not try to implement this interface. The only existing implementation is for the consumer!!!
    public interface IChannel
    {
        /// <summary>Gets the internal ID of the channel.</summary>
        string Id
        {
            // Id is internal and stays fixed, while Name and Address are user defined.
            get;
        }

        /// <summary>Gets the user defined name of the channel.</summary>
        string Name
        {
            get;
        }

        /// <summary>Gets the user defined address of the channel.</summary>
        string Address
        {
            get;
        }

        /// <summary>Gets a flag indicating whether the channel is used or not.</summary>
        bool IsUsed
        {
            get;
            // IsUsed is the only settable member; all other channel data is read-only through this
            // interface.
            set;
        }


        /// <summary>Gets a collection of pins of the channel.</summary>
        ICollection<IPin> Pins
        {
            // Pins lists every pin of the channel, and GetPins(role) narrows it to one role from
            // PinRoles.
            get;
        }

        /// <summary>Gets a collection of strings representing the possible pin roles of this channel.</summary>
        ICollection<string> PinRoles
        {
            // The returned strings are drawn from the PinRoles constants, such as Signal or PinA.
            get;
        }


        /// <summary>Returns a collection of pins of the channel, which have the specified role.</summary>
        /// <param name="role">Role of the pin.</param>
        /// <returns>A collection of pins of role <paramref name="role"/>.</returns>
        ICollection<IPin> GetPins(string role);

        /// <summary>Returns a collection of pin roles for the specified pin.</summary>
        /// <param name="pin">A pin of this channel to get the roles for.</param>
        /// <returns>A collection of pin roles possible for <paramref name="pin"/>.</returns>
        ICollection<string> GetPinRoles(IPin pin);
    }
}
