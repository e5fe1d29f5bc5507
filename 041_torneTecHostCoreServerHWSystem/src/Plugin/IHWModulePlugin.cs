using System;
using System.Linq;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// General interface for plugins of HWModules
    /// </summary>
    [CLSCompliant(false)]
    public interface IHWModulePlugin : IConfigPluginBase, IMeasurementDataPluginBase, IVersionCompare
    {
        /// <summary>
        /// Creates the config element for the module block (that has already been added to the configuration instance).
        /// This can be used, if additional information of a module configuration should be stored (which is not already
        /// handled by platform services of the CorHw framework).
        /// </summary>
        /// <param name="moduleBlock">The module block.</param>
        void InitConfigElement(IModuleBlock moduleBlock);

        /// <summary>
        /// Initializes the CorHw HWModule instance in the concrete plugins.
        /// The inventory data may contain informations, which are gathered during RapidPro initialization (e.g. fpga
        /// checksums). The method must return the amount of memory, which is needed to store the parameters of this HWModule.
        /// </summary>
        /// <param name="module">The CorHw HWModule.</param>
        /// <param name="inventoryData">Data from the RapidPro initialization.</param>
        /// <returns>The amount of memory, needed to store the parameters of this HWModule.</returns>
        HWModuleInitParameter InitHWModule(IHWModule module, HWModuleInitParameter inventoryData);

        /// <summary>
        /// Gets the RapidPro memory blocks from the mounting parameters of the HWModule.
        /// </summary>
        /// <param name="HWModuleProperties">The HWModule properties.</param>
        /// <returns>The memory blocks.</returns>
        RapidProMemoryBlock[] GetMountingParameterMemory(IConsistentNode HWModuleProperties);

        /// <summary>
        /// Converts the mounting parameters to the RapidPro memory used for saving the hardware configuration.
        /// </summary>
        /// <param name="mountingData">The mounting data.</param>
        /// <returns>The converted data.</returns>
        RapidProMemoryBlock[] ConvertMountingParametersToModuleMem(IConsistentNode mountingData);

        /// <summary>
        /// Initializes the mounting parameters according to the RapidPro memory.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <param name="HWModuleProperties">The HWModule properties.</param>
        void InitMountingParameters(RapidProMemoryBlock[] memory, IConsistentNode HWModuleProperties);
    }
}
