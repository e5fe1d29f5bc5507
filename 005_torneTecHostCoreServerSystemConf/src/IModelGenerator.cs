using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Delegate for computation of model conformity.
  /// </summary>
  public interface IModelGenerator
  {
    /// <summary>
    /// Generates the IO-Model for a passed tree item element.
    /// Intension is that the ioblock generator is clever enough to also hook in sub topologies (DS4202) that don't have ll the blocks present in config to correct the conflict.
    /// </summary>
    /// <param name="relevantBranch">Tree item of subbranch of the model topology</param>
    /// <param name="relevantBlocks"> all blocks which have to be generated </param>
    void GenerateModel(ITreeItem relevantBranch, ICollection<IBlock> relevantBlocks);

    /// <summary>
    /// Generates the IO-Model for a passed tree item element.
    /// </summary>
    /// <param name="relevantBranch">Tree item of subbranch of the model topology</param>
    /// <param name="filter">Filter control which blocks are to be generated</param>
    void GenerateModel(ITreeItem relevantBranch, ModelGenerationFilter filter);

    /// <summary>
    /// Generates the complete IOModel out of the current configuration
    /// </summary>
    void GenerateModel();

    /// <summary>
    /// Provides a list containing the blocks, which are really relevant for model generation
    /// </summary>
    /// <param name="relevantBranch">Tree item of subbranch of the model topology</param>
    /// <param name="filter">Filter control which blocks are to be generated</param>
    /// <returns>list of relevant blocks</returns>
    ICollection<IBlock> GetRelevantBlocks(ITreeItem relevantBranch, ModelGenerationFilter filter);
  }
}
