using System;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  /// <summary>Use this interface for export/import features</summary>
  [System.CLSCompliant(false)]
  public interface ICoreFileExport
  {
    /// <summary>
    /// Export the current data coded into specific type
    /// </summary>
    bool ExportFile(string exportFile);
  }
}
