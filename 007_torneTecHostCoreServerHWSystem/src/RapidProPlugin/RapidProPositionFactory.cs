/*
 * Resolves ID strings into positions under the PositionFactory name "RapidPro" by delegating to
 * RapidProPosition.Create, which throws ArgumentException on malformed IDs.
 */
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin {
    using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
    [PositionFactory("RapidPro")]
    public class RapidProPositionFactory : IPositionFactory {

        public ModulePosition Get(string id) {
            return RapidProPosition.Create(id);
        }
    }
}
