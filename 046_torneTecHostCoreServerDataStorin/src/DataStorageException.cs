namespace torneTec.HostCoreServer.DataStoring
{
    using System;

    /// <summary>
    /// Thrown by the data storage manager when a storage operation is refused or fails.
    /// </summary>
    [Serializable]
    public class DataStorageException : Exception
    {
        public DataStorageException(string message)
            : base(message)
        {
        }

        public DataStorageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
