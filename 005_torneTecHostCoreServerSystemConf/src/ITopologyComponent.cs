using System;
using System.Runtime.InteropServices;
using System.Collections;
using torneTec.HostCoreServer.DataStoring;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>
  /// Action to allow or disallow both, a bypass of non conform topology
  /// where label of BypassRadioButton is configurable
  /// </summary>
  [Obsolete("Will be removed.", false)]
  public delegate HWTCompatibility CheckCompatibiltyDelegate(ITreeItem treeRoot, IComparisonManager manager);

  ///<summary>
  /// Provides a service routine of comparison of a topology of a certain module (SubComponent)
  ///</summary>
  public delegate HWTCompatibility CompatibilityChecker(IList treeRoots, IComparisonManager manager);

  /// <summary>
  /// Describes an interface for a topology component.
  /// </summary>
  /// <remarks>
  /// On hosting systems, an instance of this interface
  /// can be accessed by a registered plugin.
  /// The transfer between configDesk chosen topology DB-file
  /// and respective tree structures in module-topology components
  /// is realized via DB_filename property which is called by configdesk
  /// on a hardware change event (e.g a DS414 is changed to DS1005).
  /// </remarks>
  [ComVisible(true), Guid("6BB07328-7498-42fc-B3DA-8F9738D2533B")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface ITopologyComponent : ISystemConfigurationComponent
  {
    /// <summary>
    /// Loads the topology data from the given containter.
    /// </summary>
    /// <param name="context"></param>
    [ComVisible(false)]
    void LoadTopology(IStoragePart context);

    /// <summary>
    /// Saves the topology data to the given transaction container.
    /// </summary>
    /// <param name="transactionToken"></param>
    [ComVisible(false)]
    void SaveTopology(ITransactionToken transactionToken);

    /// <summary>
    /// Gets and sets the filename of the associated topology file in the backend.
    /// </summary>
    [DispId(101)]
    string Filename
    {
      // Filename is set on a hardware change, so the topology that is loaded follows this value.
      get;
      // Setting Filename only changes the associated file name; ReadTopologyFile and LoadTopology
      // do the actual reading.
      set;
    }

    /// <summary>
    /// Reads the given topology file and returns it's tree structures.
    /// </summary>
    /// <param name="topologyFile">The file to read</param>
    /// <returns>The root items of the tree file contents.</returns>
    [DispId(102)]
    IList ReadTopologyFile(string topologyFile);

    /// <summary>
    /// Write the topology tree to the topology file.
    /// </summary>
    /// <param name="topologyFile">The file to write.</param>
    [DispId(103)]
    void WriteTopologyFile(string topologyFile);

    /// <summary>
    /// Adds the given topology tree to the topology tree structure the current component
    /// </summary>
    /// <param name="rootItem">The root to add.</param>
    [DispId(104)]
    void AddToTopology(ITreeItem rootItem);

    /// <summary>
    /// Removes the given topology tree from the topology tree structure the current component
    /// </summary>
    /// <param name="rootItem">The root to remove.</param>
    [DispId(105)]
    void RemoveFromTopology(ITreeItem rootItem);


    /// <summary>
    /// Clears the topology of the component manually.
    /// </summary>
    [DispId(106)]
    void ClearTopology();
    ///<summary>
    /// Subscribing to a dedicated api-method, component can check the build selected
    /// topology per subcomponent against the current model topology nd present a user
    /// message right at the configuration process.
    /// An <see cref="HWTCompatibility"/> can be provided when no compatible build is set, so the
    /// desk can issue this last hook.
    ///</summary>
    event CompatibilityChecker CompatibilityChecked;
  }
}
