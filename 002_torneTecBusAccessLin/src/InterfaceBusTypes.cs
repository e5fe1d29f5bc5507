/*
 * Fixed text labels for the hardware bus an interface connects through, with an "Unknown bus"
 * fallback.
 */
namespace torneTec.BusAccess.Lin
{
    public class InterfaceBusTypes
    {
        public const string Unknown = "Unknown bus";
        public const string PciExpress = "PCI Express";
        public const string Pcmcia = "PCMCIA";
        public const string Ethernet = "Ethernet";
        public const string Usb = "USB";
    }
}
