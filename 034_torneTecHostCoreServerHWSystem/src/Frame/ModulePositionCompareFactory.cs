/*
 * Picks the IModulePositionCompare for a system and context by asking AssemblyLoader for an object
 * carrying a matching ModulePositionCompare attribute, and falls back to the default
 * ModulePositionCompare, read from DefaultChildren.xml.
 */
using torneTec.HostCoreServer.HWSystem.PSSC;

namespace torneTec.HostCoreServer.HWSystem.Frame
{
    public static class ModulePositionCompareFactory
    {
        public static IModulePositionCompare GetComparer(string system, string context)
        {
            var attrib = new ModulePositionCompareAttribute(system, context);

            IModulePositionCompare comparer = AssemblyLoader.CreateObjectHavingAttribute<IModulePositionCompare>(attrib);

            if(comparer == null)
            {
                comparer = new ModulePositionCompare();
            }

            return comparer;
        }

        public static IModulePositionCompare GetComparer()
        {
            return new ModulePositionCompare();
        }
    }
}
