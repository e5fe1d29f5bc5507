/*
 * Result of a hardware check: a compatibility category, whether mapping constraints are broken,
 * the external wiring state, and the names of conflicting properties.
 */
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public interface IHwCompatibility
    {
        HwCompatibiltiyCategory Category { get; }
        bool MappingConstraintsViolated { get; }
        ExternalWiringState WiringState { get; }
        ICollection<string> ConflictingProperties { get; }
    }
}
