/*
 * Plugin for the DS1615 module, used by its host through the module, configuration,
 * measurement-data and version-compare interfaces. Its only computed member is RequiredVersion,
 * which reads this module's entry from RequiredVersionTable using the static identifier. The
 * remaining members return null or leave their arguments unchanged.
 */
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The attribute metadata is fixed at compile time and names the plugin "PSSCModule", not the
    /// DS1615 identifier used for the version lookup, so renaming one does not change the other.
    /// </summary>
    [HWSystemPluginAttribute("PSSCModule", "Description", 0)]
    public class DS1615Plugin : IHWModulePlugin, IConfigPluginBase, IMeasurementDataPluginBase, IVersionCompare
    {
        /// <summary>
        /// Lookup key for RequiredVersionTable. It must match a key added there exactly, because an
        /// unknown key yields an empty string rather than an error.
        /// </summary>
        private static string identifier = "DS1615";

        public DS1615Plugin()
        {

        }

        public string RequiredVersion
        {
            // The table entry is built as type=number pairs joined by "|". DS1615 registers only
            // one pair, so this returns "Version\SWVer=1.3".
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }

        public HWModuleInitParameter InitHWModule(IHWModule module, HWModuleInitParameter inventoryData)
        {
            return null;
        }

        public void InitConfigElement(IModuleBlock moduleBlock)
        {

        }

        public RapidProMemoryBlock[] GetConfigParameterMemory(torneTec.HostCoreServer.HWSystem.IGeneralConfigBlock moduleBlock)
        {
            return null;
        }

        public torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(torneTec.HostCoreServer.IConsistentNode configData)
        {
            return null;
        }

        public torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] GetMountingParameterMemory(torneTec.HostCoreServer.IConsistentNode HWModuleProperties)
        {
            return null;
        }

        public void ConvertModuleMemToConfigParameters(torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] rapidProMem, torneTec.HostCoreServer.IConsistentNode configData)
        {

        }

        public torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] ConvertMountingParametersToModuleMem(torneTec.HostCoreServer.IConsistentNode mountingData)
        {
            return null;
        }

        public void InitMountingParameters(torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] memory, torneTec.HostCoreServer.IConsistentNode HWModuleProperties)
        {

        }

        public void ConvertMeasurementDataToWorkingData(torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] rapidProMem, torneTec.HostCoreServer.IWorkingNode node, string measurementType)
        {
            
        }

        public torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] GetMeasurementActionMemory(torneTec.HostCoreServer.HWSystem.IHWChannel channel, string measurementType, ModulePosition position)
        {
            return null;
        }

        public torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            return null;
        }

        public torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position)
        {
            return null;
        }

        public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
        {
            
        }
    }
}
