/*
 * Fixed text labels for the kinds of interface bus, kept as string constants, with a fallback
 * label for an unknown bus.
 */
namespace torneTec.BusAccess.Can
{
    public class InterfaceBusTypes
    {
        public const string Usb = "USB";
        public const string PciExpress = "PCI Express";
        public const string Virtual = "Virtual";
        public const string Pcmcia = "PCMCIA";
        public const string Ethernet = "Ethernet";
        public const string Unknown = "Unknown bus";
    }

}
