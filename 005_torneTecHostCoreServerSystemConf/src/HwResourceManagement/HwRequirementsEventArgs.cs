namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;

  /// <summary>
  /// Event arguments for events that deal with hardware resource requirements.
  /// </summary>
  public class HwRequirementsEventArgs : EventArgs
  {
    #region Fields

    /// <summary>
    /// This hides the field in the debugger, so only the AffectedBlocks property is shown.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<IBlock> affectedBlocks;

    #endregion

    ///<summary>
    /// Constructor.
    ///</summary>
    ///<param name="affectedBlocks">Blocks that are affected by the changed requirements.</param>
    public HwRequirementsEventArgs(IEnumerable<IBlock> affectedBlocks)
    {
      // The blocks are copied into a new list, so the caller's sequence can change later without
      // effect. A null sequence throws.
      this.affectedBlocks = new List<IBlock>(affectedBlocks);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="affectedBlocks">Blocks that are affected by the changed requirements.</param>
    public HwRequirementsEventArgs(params IBlock[] affectedBlocks)
      : this((IEnumerable<IBlock>) affectedBlocks)
    {
    }

    ///<summary>
    /// The <see cref="IBlock">blocks</see> that are affected by the changed requirements.
    ///</summary>
    public ICollection<IBlock> AffectedBlocks
    {
      [DebuggerStepThrough]
      get { return this.affectedBlocks; }
    }
  }
}
