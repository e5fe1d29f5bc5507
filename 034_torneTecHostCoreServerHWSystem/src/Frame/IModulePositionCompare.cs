using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    /// <summary>
    /// Answers which module positions are parents and children of each other in a topology.
    /// </summary>
    public interface IModulePositionCompare
    {
        ICollection<ModulePosition> GetCompleteTreePart(IEnumerable<ModulePosition> realModules, ModulePosition child);

        IList<ModulePosition> GetDirectSubelements(IEnumerable<ModulePosition> modules, ModulePosition parent);

        ModulePosition GetParent(IEnumerable<ModulePosition> modules, ModulePosition child);

        ModulePosition GetParentOrDummy(IEnumerable<ModulePosition> realModules, ModulePosition child);
    }
}
