/*
 * Declares an empty internal class with no members.
 */
using System.Security;

namespace torneTec.BusAccess.Lin
{
    internal class LocalInterop
    {
    }
}
