/*
 * Checks two data-access behaviours: a session disposed through IDataAccessSession commits once
 * and never aborts, and each provider attribute matches only its own kind, with an exact topology
 * and a case-insensitive type. Warning 612, which flags uses of obsolete members, is silenced
 * around the class.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using Foundation = torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DataAccess.ImportExport;
using torneTec.HostCoreServer.DataAccessService;
using Xunit;

namespace Security.Tests
{
#pragma warning disable 612
    public class Part018Tests
    {
        /// <summary>
        /// Session whose data members return null or do nothing; only Commit and Abort count their
        /// calls, so the effect of disposal can be observed.
        /// </summary>
        private class CountingSession : BaseSession
        {
            public int Commits;
            public int Aborts;

            public override Foundation.IProperty<string, IForest<IEntityBase>> GlobalHierarchies { get { return null; } }
            public override Foundation.IProperty<string, Foundation.IProperty<IEntityBase, object>> Values { get { return null; } }
            public override IEntityBase CreateEntity(string type, object data, IEntityBase parent) { return null; }
            public override void DeleteEntity(IEntityBase entity) { }
            public override void Abort() { Aborts++; }
            public override void Commit() { Commits++; }
        }

        [Fact]
        public void DisposingASessionCommitsIt()
        {
            CountingSession s = new CountingSession();
            // Leaving the using block calls Dispose on the base session, and the counts show that
            // this ends in Commit.
            using (IDataAccessSession session = s)
            {
            }
            Assert.Equal(1, s.Commits);
            Assert.Equal(0, s.Aborts);
        }

        [Fact]
        public void ImportProvidersMatchOnExactTopologyAndAnyCaseOfImportType()
        {
            ImportProviderAttribute a = new ImportProviderAttribute("Tree", "XML");
            Assert.True(a.Match(new ImportProviderAttribute("Tree", "xml")));
            // Topology compares case-sensitively, so "tree" does not match "Tree".
            Assert.False(a.Match(new ImportProviderAttribute("tree", "xml")));
            // An export attribute never matches an import attribute with the same values, and null
            // does not match either.
            Assert.False(a.Match(new ExportProviderAttribute("Tree", "XML")));
            Assert.False(a.Match(null));
        }

        [Fact]
        public void ExportProvidersMatchOnExactTopologyAndAnyCaseOfExportType()
        {
            ExportProviderAttribute a = new ExportProviderAttribute("Model", "CSV");
            Assert.True(a.Match(new ExportProviderAttribute("Model", "csv")));
            Assert.False(a.Match(new ExportProviderAttribute("model", "csv")));
            Assert.False(a.Match(new ImportProviderAttribute("Model", "CSV")));
        }
    }
#pragma warning restore 612
}
