using System;

namespace torneTec.SignalStream.Interfaces
{
    /// <summary>
    /// Cookie that identifies a client registered with a signal stream or signal cluster.
    /// </summary>
    public struct ClientId : IEquatable<ClientId>
    {
        public ClientId(uint id)
        {
            Id = id;
        }

        public uint Id { get; }

        public bool Equals(ClientId other)
        {
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return obj is ClientId other && Equals(other);
        }

        public override int GetHashCode()
        {
            return (int)Id;
        }
    }

    /// <summary>
    /// Hands out the cookies for newly registered clients.
    /// </summary>
    public interface ICookieMaker
    {
        ClientId NextCookie { get; }
    }
}
