/*
 * Reads and writes reference-type objects of a chosen type at a path.
 */
namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    public interface IFileReaderWriter
    {
        T ReadFile<T>(string path) where T : class;

        void WriteFile<T>(string path, T data) where T : class;
    }
}
