/*
 * Exercises the data storage manager loaded by reflection from its assembly. It covers zipping and
 * unzipping folders, transactional writes to archive and folder units, cleanup of temp folders, a
 * corrupt archive, and the rule of one open transaction per part. Each test gets its own temporary
 * root, opened as an application storage through OpenApplication, and Dispose removes that root
 * afterwards. The Write helper always writes through an item stream opened with the transaction's
 * token, while Read opens the item with no token. Tests open the application a second time to see
 * what a commit or abort left on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataStoring;
using Xunit;

namespace Security.Tests
{
    public class Part046Tests : IDisposable
    {
        /// <summary>
        /// A new Guid keeps runs from sharing files. xUnit builds one instance per test, so each
        /// test starts from its own empty root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "Part046Tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Acts as a message display that keeps every IMessage shown and drops plain objects. A
        /// test can then assert on the messages raised while the collector is installed.
        /// </summary>
        private class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
        }

        public void Dispose()
        {
            // The recursive delete removes everything the storage manager and the zip test created
            // under root. The existence check avoids an exception for tests that never created the
            // folder.
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        // as the application (024) loads it
        private static IDataStorageManagerFactory Factory()
        {
            // Loads the factory by type name from the named assembly, so every test runs against
            // the real storage implementation.
            return AssemblyLoader.CreateObjectFromAssemblyEx<IDataStorageManagerFactory>(
                "torneTec.HostCoreServer.DataStoring.DataStorageManagerFactory", "torneTec.Hcs.DataStorageManager.dll");
        }

        private IApplicationStorage OpenApplication()
        {
            // Registers the application for the id that GetId returns for a fresh object, rooted
            // at this test's folder. The reopen test calls this a second time on the same root to
            // read back what is on disk.
            return Factory().GetDataStorageManager().RegisterApplication(CfgDeskApplicationId.GetId(new object()), root);
        }

        private static void Write(IStoragePart part, string item, string text, IStorageTransaction tx)
        {
            // The item is opened for writing under the transaction's token, so the text only
            // reaches the package if that transaction commits. Disposing the writer closes the
            // item stream.
            using (var writer = new StreamWriter(part.GetStorageItem(item).Open(StorageItemMode.Write, tx.TransactionToken)))
                writer.Write(text);
        }

        private static string Read(IStoragePart part, string item)
        {
            // Reads outside any transaction by passing a null token. A missing item surfaces as
            // FileNotFoundException, which the reopen test expects.
            using (var reader = new StreamReader(part.GetStorageItem(item).Open(StorageItemMode.Read, null)))
                return reader.ReadToEnd();
        }

        [Fact]
        public void ZipAndUnzipDirectory()
        {
            string source = Path.Combine(root, "src");
            // One file sits at the top and one in a subfolder, so the recursive flag makes a
            // visible difference.
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "A");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "B");
            IZipHelper zip = Factory().GetZipHelper();

            // With the flag true the subfolder goes into the archive, so both files come back
            // under the same relative paths.
            zip.ZipDirectory(Path.Combine(root, "all.zip"), source, true);
            zip.Unzip(Path.Combine(root, "all.zip"), Path.Combine(root, "all"));
            Assert.Equal("A", File.ReadAllText(Path.Combine(root, "all", "a.txt")));
            Assert.Equal("B", File.ReadAllText(Path.Combine(root, "all", "sub", "b.txt")));

            // With the flag false only top-level files are zipped: a.txt is restored and no sub
            // folder is created.
            zip.ZipDirectory(Path.Combine(root, "top.zip"), source, false);
            zip.Unzip(Path.Combine(root, "top.zip"), Path.Combine(root, "top"));
            Assert.True(File.Exists(Path.Combine(root, "top", "a.txt")));
            Assert.False(Directory.Exists(Path.Combine(root, "top", "sub")));

            // unzipping over existing files and zipping a missing folder fail
            Assert.Throws<DataStorageException>(() => zip.Unzip(Path.Combine(root, "all.zip"), Path.Combine(root, "all")));
            Assert.Throws<DirectoryNotFoundException>(() => zip.ZipDirectory(Path.Combine(root, "x.zip"), Path.Combine(root, "none"), true));
        }

        [Fact]
        public void CommittedItemsAreInTheReopenedPackageAbortedOnesAreNot()
        {
            IApplicationStorage app = OpenApplication();
            // An archive package with transactional integrity. Writes under a transaction reach
            // the archive only on commit.
            IStoragePart unit = app.RegisterConfigurationUnit("UNIT", "unit.zip", PackageType.Archive, PackageIntegrity.Transactional);
            using (IStorageTransaction tx = unit.BeginTransaction())
            {
                Write(unit, "kept.xml", "<kept/>", tx);
                Assert.True(tx.Commit());
            }
            using (IStorageTransaction tx = unit.BeginTransaction())
            {
                Write(unit, "dropped.xml", "<dropped/>", tx);
                // Abort discards dropped.xml.
                tx.Abort();
            }
            // Disposing a transaction without Commit or Abort leaves nothing behind, just as Abort
            // does.
            using (IStorageTransaction tx = unit.BeginTransaction())
            {
                Write(unit, "disposed.xml", "<disposed/>", tx);
            }

            // Registering the same unit again reads the archive from disk, so only committed items
            // are visible.
            IStoragePart reopened = OpenApplication().RegisterConfigurationUnit("UNIT", "unit.zip", PackageType.Archive, PackageIntegrity.Transactional);
            Assert.Equal("<kept/>", Read(reopened, "kept.xml"));
            Assert.Throws<FileNotFoundException>(() => Read(reopened, "dropped.xml"));
            Assert.Throws<FileNotFoundException>(() => Read(reopened, "disposed.xml"));
        }

        [Fact]
        public void DisposedTransactionLeavesNoTempFolder()
        {
            // The subfolders of this temp directory are snapshotted so the later check sees only
            // folders added during the transaction. Creating the directory first lets
            // GetDirectories run on a fresh machine.
            string temp = Path.Combine(Path.GetTempPath(), "DataStorageManager");
            Directory.CreateDirectory(temp);
            string[] before = Directory.GetDirectories(temp);
            // The application storage is itself a storage part, so a transaction can be begun on
            // it directly.
            IStoragePart app = (IStoragePart)OpenApplication();
            using (IStorageTransaction tx = app.BeginTransaction())
            {
                Write(app, "disposed.xml", "<disposed/>", tx);
            }
            // Any folder left over by the disposed transaction would show up in this difference.
            Assert.Empty(Directory.GetDirectories(temp).Except(before));
        }

        [Fact]
        public void ConfigurationTextIsStoredAndReadBack()
        {
            // the way the application saves its configuration: unit, token context, item opened for create
            IApplicationStorage app = OpenApplication();
            // A folder package named Cfg under root, registered without an integrity argument.
            app.RegisterConfigurationUnit("CONFIGURATION", "Cfg", PackageType.Folder);
            using (IStorageTransaction tx = ((IStoragePart)app).BeginTransaction())
            {
                // Makes the configuration unit the token's Context, so the item below is looked up
                // in that unit rather than in the application storage.
                tx.SetTokenContext(app.GetConfigurationUnit("CONFIGURATION"));
                ITransactionToken token = tx.TransactionToken;
                using (var writer = new StreamWriter(token.Context.GetStorageItem("App.xml").Open(StorageItemMode.Create, token)))
                    writer.Write("<Application Name=\"A\"/>");
                // not there before the commit
                Assert.False(File.Exists(Path.Combine(root, "Cfg", "App.xml")));
                Assert.True(tx.Commit());
            }
            // After commit the text is a plain file in the Cfg folder, and reading it through the
            // unit gives the same text.
            Assert.Equal("<Application Name=\"A\"/>", File.ReadAllText(Path.Combine(root, "Cfg", "App.xml")));
            Assert.Equal("<Application Name=\"A\"/>", Read(app.GetConfigurationUnit("CONFIGURATION"), "App.xml"));
        }

        [Fact]
        public void CorruptPackageFailsTheIntegrityCheck()
        {
            Directory.CreateDirectory(root);
            // A file with the archive's name that holds no valid archive, so the commit fails.
            File.WriteAllText(Path.Combine(root, "unit.zip"), "not a zip");
            IStoragePart unit = OpenApplication().RegisterConfigurationUnit("UNIT", "unit.zip", PackageType.Archive, PackageIntegrity.Incremental);
            var collector = new Collector();
            // Installs the collector to capture the error from the failed commit. The finally
            // block removes it so later tests do not report into this list.
            MessageWrapper.InstallDisplay(collector);
            try
            {
                using (IStorageTransaction tx = unit.BeginTransaction())
                {
                    Write(unit, "a.xml", "<a/>", tx);
                    // A failed Commit returns false rather than throwing, and a second Commit on
                    // the same transaction then throws.
                    Assert.False(tx.Commit());
                    Assert.Throws<InvalidOperationException>(() => tx.Commit());
                }
            }
            finally
            {
                MessageWrapper.RemoveDisplay(collector);
            }
            // The failure must be reported as an error message with exactly these module,
            // submodule and code numbers.
            Assert.Contains(collector.Messages, m => m.MainModuleNumber == 211 && m.SubModuleNumber == 63 && m.MessageCode == 3 && m.Severity == Severity.Error);
            // The failed commit leaves the corrupt file unchanged.
            Assert.Equal("not a zip", File.ReadAllText(Path.Combine(root, "unit.zip")));
        }

        [Fact]
        public void OneTransactionAtATime()
        {
            IStoragePart app = OpenApplication();
            // This transaction is disposed without a commit when the block ends.
            using (app.BeginTransaction())
            {
                // While one transaction is open on the part, a second BeginTransaction throws with
                // a message starting with this text.
                var e = Assert.Throws<DataStorageException>(() => app.BeginTransaction());
                Assert.StartsWith("Multiple transactions", e.Message);
            }
            // released again after the abort
            using (IStorageTransaction tx = app.BeginTransaction())
                Assert.True(tx.Commit());
        }
    }
}
