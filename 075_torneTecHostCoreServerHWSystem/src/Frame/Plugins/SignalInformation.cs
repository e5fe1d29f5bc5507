/*
 * Holds a channel number together with the port direction as text, which is the enum member name
 * from ToString.
 */
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins
{
    class SignalInformation
    {
        public readonly uint Channel;
        public readonly string SignalDirection;

        internal SignalInformation(uint channel, PortDirection direction)
        {
            this.Channel = channel;
            SignalDirection = direction.ToString();
        }
    }
}
