using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Contains version number and migrate ID for a specific node in a plugin
  /// </summary>
  struct NodeMigrateInfo
  {
    /// <summary>
    /// Being a struct, a default instance has version 0 and a null migrate ID.
    /// </summary>
    int versionNumber;
    string migrateID;

    /// <summary>
    /// Initializes an instance of this struct
    /// </summary>
    /// <param name="versionNumber">version number</param>
    /// <param name="migrateID">migrate ID</param>
    public NodeMigrateInfo(int versionNumber, string migrateID)
    {
      // Values are fixed at construction; the struct exposes no setters.
      this.versionNumber = versionNumber;
      this.migrateID = migrateID;
    }


    /// <summary>
    /// Gets the version number
    /// </summary>
    public int Version
    {
      get { return versionNumber; }
    }

    /// <summary>
    /// Gets the migrate ID
    /// </summary>
    public string MigrateID
    {
      get { return migrateID; }
    }

  }
}
