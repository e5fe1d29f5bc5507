/*
 * Declares a factory that gives access to the storage manager and the zip helper.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    public interface IDataStorageManagerFactory
    {
        IDataStorageManager GetDataStorageManager();
        IZipHelper GetZipHelper();
    }
}
