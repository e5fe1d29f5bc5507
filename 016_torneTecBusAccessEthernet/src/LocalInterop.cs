/*
 * Declares an internal class with no members, visible only inside this assembly.
 */
namespace torneTec.BusAccess.Ethernet
{
    internal class LocalInterop
    {
    }
}
