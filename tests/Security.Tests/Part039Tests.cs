/*
 * Checks how an encrypted location entry in the bus access manager XML is decrypted and matched
 * against the host executable, and that the string cipher round-trips only with its own password.
 * The private XML reader is reached through reflection, with its out parameter read back from the
 * argument array.
 */
using System.IO;
using System.Reflection;
using torneTec.BusAccess.LocationInfo;
using Xunit;

namespace Security.Tests
{
    public class Part039Tests
    {
        // The location entry of DsBusAccessManager.xml, as GetBamLocation reads it for the host exe.
        static bool LocationFromXml(string entry, string password, string exeName, out string path)
        {
            string xml = Path.GetTempFileName();
            // The "exe|folder" entry is encrypted and wrapped in the element path the reader
            // expects.
            File.WriteAllText(xml, "<DsBusAccessManager><LocationInfo Version=\"1.0\"><Value>"
                + BamLocationInfoCryptography.EncryptString(entry, password) + "</Value></LocationInfo></DsBusAccessManager>");
            // The lower-cased exe name is the third argument, and the null fourth slot receives
            // the out path, which is read from args[3] after Invoke.
            object[] args = { xml, exeName, exeName.ToLower(), null };
            bool found = (bool)typeof(BamLocationInfoProvider).GetMethod("GetBamLocationPathFromXml", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            File.Delete(xml);
            path = (string)args[3];
            return found;
        }

        [Fact]
        public void LocationInfoGivesTheFolderOfTheBusAccessManagerForTheHostExe()
        {
            string path;
            // The password equals the lower-cased exe name and the entry's exe part matches the
            // host, so the folder after '|' is returned.
            Assert.True(LocationFromXml("MyHost.exe|BusAccessManager\\bin", "myhost.exe", "MyHost.exe", out path));
            Assert.Equal("BusAccessManager\\bin", path);
        }

        [Fact]
        public void LocationInfoOfAnotherExeIsNotTaken()
        {
            string path;
            // The entry names another exe, so the reader finds no match and returns false with a
            // null path.
            Assert.False(LocationFromXml("other.exe|bin", "myhost.exe", "MyHost.exe", out path));
            Assert.Null(path);
        }

        [Fact]
        public void EncryptedStringDecryptsWithTheSamePasswordOnly()
        {
            string cipher = BamLocationInfoCryptography.EncryptString("a|b", "pw");
            Assert.NotEqual("a|b", cipher);
            Assert.Equal("a|b", BamLocationInfoCryptography.DecryptString(cipher, "pw"));
            // A wrong password may either throw CryptographicException or yield other text, and in
            // both cases the plaintext must not come back.
            Assert.NotEqual("a|b", DecryptOrNull(cipher, "other"));
        }

        static string DecryptOrNull(string cipher, string password)
        {
            try { return BamLocationInfoCryptography.DecryptString(cipher, password); }
            catch (System.Security.Cryptography.CryptographicException) { return null; }
        }
    }
}
