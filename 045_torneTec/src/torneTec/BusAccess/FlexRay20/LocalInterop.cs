/*
 * An internal class with no members, in the namespace the FlexRay wrappers import.
 */
namespace torneTec.BusAccess.FlexRay20 {
    using global::torneTec.BusAccess.FlexRay;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security;

    internal class LocalInterop {
    }
}
