/*
 * Declares the manager that registers and unregisters applications by id with a path, hands out
 * each application's IApplicationStorage and path, and loads configuration units directly by name
 * and path.
 */
using torneTec.HostCoreServer;
using System;

namespace torneTec.HostCoreServer.DataStoring
{
    public interface IDataStorageManager
    {       
        IApplicationStorage RegisterApplication(CfgDeskApplicationId applicationId, string applicationPath);
        void UnregisterApplication(CfgDeskApplicationId applicationId);

        IApplicationStorage GetApplicationStorage(CfgDeskApplicationId applicationId);

        string GetApplicationPath(CfgDeskApplicationId applicationId);

        IStoragePart LoadCfgUnit(String partName, string partPath);
    }
}
