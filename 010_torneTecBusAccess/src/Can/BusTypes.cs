/*
 * Groups the bus type names as public string constants, one per bus kind plus Undefined.
 */
namespace torneTec.BusAccess.Can
{
   public class BusTypes
   {
      public const string PciExpress = "PCI Express";
      public const string Pcmcia = "PCMCIA";
      public const string Virtual = "Virtual";
      public const string Usb = "USB";
      public const string Undefined = "Undefined";
   }
}
