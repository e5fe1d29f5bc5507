namespace torneTec.HostCoreServer.DataStoring
{
    /// <summary>
    /// Entry point that the applications load by type name from torneTec.Hcs.DataStorageManager.dll.
    /// All applications of the process share one storage manager.
    /// </summary>
    public class DataStorageManagerFactory : IDataStorageManagerFactory
    {
        private static readonly DataStorageManager manager = new DataStorageManager();

        public IDataStorageManager GetDataStorageManager()
        {
            return manager;
        }

        public IZipHelper GetZipHelper()
        {
            return new ZipHelper();
        }
    }
}
