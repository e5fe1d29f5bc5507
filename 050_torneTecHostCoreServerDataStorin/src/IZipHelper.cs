/*
 * Declares zipping a source directory into a zip file and unzipping a zip file into a destination.
 */
namespace torneTec.HostCoreServer.DataStoring
{
    public interface IZipHelper
    {
        void ZipDirectory(string zipFile, string source, bool recursive);
        void Unzip(string zipFile, string destination);
    }
}
