using System;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Interface for a measurement data plugin
    /// </summary>
    [CLSCompliant(false)]
    public interface IMeasurementDataPluginBase
    {
        /// <summary>
        /// Gets the memory block for measurement data of the channel in the given position.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="position">The position.</param>
        /// <returns>RapidProMemoryBlock[].</returns>
        [CLSCompliant(false)]
        RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position);

        /// <summary>
        /// Converts the received memory data from a measurement to the working data of this channel.
        /// </summary>
        /// <param name="rapidProMem">The received memory data from the measurement.</param>
        /// <param name="node">The working node from the working data model, where the converted measurement data should be stored.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        [CLSCompliant(false)]
        void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node, string measurementType);

        /// <summary>
        /// Gets the memory block for a measurement action of the channel in the given position.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="position">The position.</param>
        [CLSCompliant(false)]
        RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channel, string measurementType, ModulePosition position);

        /// <summary>
        /// Updates the memory block for a measurement action of the channel in the given position.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="memoryBlock">The memory blocks.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="enable">if set to <c>true</c> the measurement should be enabled,otherwise disabled.</param>
        /// <param name="position">The position.</param>
        /// <returns>Memory.</returns>
        [CLSCompliant(false)]
        RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position);

        /// <summary>
        /// Sets the default values to the measurement parameters of the configuration data.
        /// </summary>
        /// <param name="configurationData">The configuration data.</param>
        /// <param name="position">The position.</param>
        [CLSCompliant(false)]
        void SetDefaultValues(IConsistentNode configurationData, ModulePosition position);
    }
}
