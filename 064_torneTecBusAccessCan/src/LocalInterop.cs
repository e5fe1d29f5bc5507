/*
 * Declares an internal class with no members in the CAN namespace.
 */
namespace torneTec.BusAccess.Can
{
    internal class LocalInterop
    {
    }
}
