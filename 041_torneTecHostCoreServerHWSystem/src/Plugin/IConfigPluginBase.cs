using System;
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Represents the base interface for configuration plugins. 
  /// 
  /// </summary>
  [CLSCompliant(false)]
  public interface IConfigPluginBase
  {
    /// <summary>
    /// Gets the memory blocks containing the hardware configuration parameters.
    /// </summary>
    /// <param name="moduleBlock">Module block containing the configuration parameters.</param>
    /// <returns>Array of memory blocks containing the configuration parameters in the hardware format.</returns>
    [CLSCompliant(false)]
    RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock);

    /// <summary>
    /// Converts the configuration parameters to the hardware memory format.
    /// </summary>
#pragma warning disable 436 // shadow: device independent conversion
    [CLSCompliant(false)]
    RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData);
#pragma warning restore 436

    /// <summary>
    /// Converts the hardware memory data back to the configuration parameters.
    /// </summary>
#pragma warning disable 436 // shadow
    [CLSCompliant(false)]
    void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData);
#pragma warning restore 436
  }
}
