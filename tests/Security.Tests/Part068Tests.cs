/*
 * Builds a small Lucene index once for the whole class in a new temporary folder: three English
 * documents and one German one, each with a topic id, language and text. It also writes a query
 * configuration that turns off search in all languages and boosts the language facet by 2.5. Each
 * test creates its own Searcher over that folder. Results are stored under a numeric search id, so
 * a test searches first and then reads counts, hits, the query used or facet changes through the
 * same id.
 */
using System;
using System.IO;
using System.Linq;
using Jaldevia;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Util;
using Xunit;

namespace Security.Tests
{
    public class Part068Tests
    {
        /// <summary>
        /// A GUID in the folder name stops separate runs from sharing one index.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "Part068-" + Guid.NewGuid().ToString("N"));
        static readonly string Index = Path.Combine(Dir, "index");
        static readonly string Config = Path.Combine(Dir, "QueryConfiguration.xml");

        static Part068Tests()
        {
            Directory.CreateDirectory(Dir);
            // The empty stop word set keeps words such as "the" in the index.
            var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48, CharArraySet.EMPTY_SET);
            using (var writer = new IndexWriter(Lucene.Net.Store.FSDirectory.Open(Index), new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
            {
                // Only topics 1 and 3 contain "valve" in English. Topic 4 is German, and topic 1
                // alone contains the phrase "IO board".
                Add(writer, "1", "en", "Open the valve through the IO board output.");
                Add(writer, "2", "en", "The rack holds the power supply.");
                Add(writer, "3", "en", "A valve driver needs the high-side output.");
                Add(writer, "4", "de", "Das Ventil wird geoeffnet.");
            }
            File.WriteAllText(Config, "<QueryConfiguration><Language><SearchInAllLanguages>false</SearchInAllLanguages></Language>"
                + "<Facets><Facet><MetaKey>language</MetaKey><BoostFactor>2.5</BoostFactor></Facet></Facets></QueryConfiguration>");
        }

        /// <summary>
        /// StringField indexes topic and language as single untokenized terms for exact matching,
        /// and only contents is tokenized for full text search.
        /// </summary>
        static void Add(IndexWriter writer, string topic, string language, string content)
        {
            writer.AddDocument(new Document
            {
                new StringField("topicID", topic, Field.Store.YES),
                new StringField("language", language, Field.Store.YES),
                new TextField("contents", content, Field.Store.YES),
            });
        }

        /// <summary>
        /// Every search restricts the language field to "en" and returns at most 10 hits. A null
        /// config uses the shared file, while an empty string is passed on as is.
        /// </summary>
        static bool Search(Searcher s, string text, double id, string config = null, bool similar = false)
        {
            return s.SearchFor(text, null, Index, 10, id, config ?? Config, "language", "en", "", "", similar);
        }

        [Fact]
        public void SearchKeepsItsHitsUnderTheSearchId()
        {
            var s = new Searcher(Dir, "");
            Assert.True(Search(s, "valve", 1.0), s.LastErrorMessage);
            // Two hits, topics 1 and 3, while the German topic 4 is left out by the language
            // restriction.
            Assert.Equal(2, s.GetNumberOfHitsFromSearchResults(1.0));
            var hits = s.GetSearchResults(1.0, 0, 0, false, false);
            Assert.Equal(new[] { 1.0, 3.0 }, hits.Select(h => h.TopicID).OrderBy(t => t));
            Assert.All(hits, h => Assert.Equal(new[] { "valve" }, h.MatchingTerms));
            Assert.Contains("contents:valve", s.GetUsedQueryAsString(1.0));
            Assert.Equal(new[] { "valve" }, s.GetHighlightTermsForSearch(1.0));
        }

        [Fact]
        public void SimilarWordsFindWhatThePlainWordMisses()
        {
            var s = new Searcher(Dir, "");
            Assert.True(Search(s, "valv", 1.0));
            Assert.Equal(0, s.GetNumberOfHitsFromSearchResults(1.0));
            // A new id, 2.0, is needed because a search id cannot be reused. With similar words
            // on, "valv" reaches both valve topics.
            Assert.True(Search(s, "valv", 2.0, similar: true), s.LastErrorMessage);
            Assert.Equal(2, s.GetNumberOfHitsFromSearchResults(2.0));
        }

        [Fact]
        public void SuggestionsCompleteTheLastWord()
        {
            var s = new Searcher(Dir, "");
            // The last word is completed as a prefix, so "val" suggests "valve".
            var suggestions = s.GetSuggestions("val", Index, "en", "language", "", null, Config, "", "*", "", "", true);
            Assert.Contains("valve", suggestions);
        }

        [Fact]
        public void FacetValuesAndTheChangeAFacetMakes()
        {
            var s = new Searcher(Dir, "");
            // The facet values are the distinct language terms in sorted order.
            Assert.Equal(new[] { "de", "en" }, s.GetFacetValues("language", Index));
            Assert.True(Search(s, "valve", 1.0));
            Assert.True(s.GetChangeInNumberOfSearchResultsForFacet(1.0, "language", "de", true, false, "", out int change), s.LastErrorMessage);
            // Choosing "de" would remove both English hits, so the change is -2.
            Assert.Equal(-2, change);
        }

        [Fact]
        public void QueryConfigurationIsReadFromItsFile()
        {
            var qc = new QueryConfiguration();
            Assert.True(qc.ReadFromFile(Config));
            Assert.False(qc.QC_LanguageSettings.SearchInAllLanguages);
            Assert.Equal(2.5f, qc.QC_Facets.AllFacets["language"].BoostFactor);
            Assert.False(new QueryConfiguration().ReadFromFile(""));
            // A missing file throws instead of returning false, which is what an empty path
            // returns.
            var e = Assert.Throws<Exception>(() => new QueryConfiguration().ReadFromFile(Path.Combine(Dir, "none.xml")));
            Assert.StartsWith("File with query configuration does not exist", e.Message);
        }

        [Fact]
        public void EmptySearchTextGivesNoHits()
        {
            var s = new Searcher(Dir, "");
            // Empty text still counts as a successful search, with no hits and an empty query
            // string.
            Assert.True(Search(s, "", 1.0));
            Assert.Equal(0, s.GetNumberOfHitsFromSearchResults(1.0));
            Assert.Empty(s.GetSearchResults(1.0, 0, 0, false, false));
            Assert.Equal("", s.GetUsedQueryAsString(1.0));
        }

        [Fact]
        public void ReusedSearchIdIsRefused()
        {
            var s = new Searcher(Dir, "");
            Assert.True(Search(s, "valve", 1.0));
            // A second search under id 1 fails and leaves the first search's two hits untouched.
            Assert.False(Search(s, "rack", 1.0));
            Assert.Equal("Could not save search data.", s.LastErrorMessage);
            Assert.Equal(2, s.GetNumberOfHitsFromSearchResults(1.0));
        }

        [Fact]
        public void UnknownIdAndInvalidRangeAreReported()
        {
            var s = new Searcher(Dir, "");
            Assert.Equal(0, s.GetNumberOfHitsFromSearchResults(7.0));
            Assert.StartsWith("Exception: No data found for searchID '7'.", s.LastErrorMessage);
            Assert.True(Search(s, "valve", 1.0));
            // A range that starts after its end gives no hits, and the error message names both
            // ends.
            Assert.Empty(s.GetSearchResults(1.0, 5, 2, false, false));
            Assert.StartsWith("Exception: Range is invalid. Range start: 5 - range end: 2", s.LastErrorMessage);
        }

        [Fact]
        public void MissingOrEmptyQueryConfigurationFailsTheSearch()
        {
            var s = new Searcher(Dir, "");
            // Inside SearchFor the missing-file exception turns into a false result with its
            // message. An empty path fails with a different message that ends after the colon.
            Assert.False(Search(s, "valve", 1.0, Path.Combine(Dir, "none.xml")));
            Assert.Contains("File with query configuration does not exist", s.LastErrorMessage);
            s = new Searcher(Dir, "");
            Assert.False(Search(s, "valve", 2.0, ""));
            Assert.Equal("Could not read query configuration file: ", s.LastErrorMessage);
        }

        [Fact]
        public void UnparsableSearchTextFailsWithTheParserError()
        {
            var s = new Searcher(Dir, "");
            // An unclosed quote cannot be parsed, and the message quotes the raw text.
            Assert.False(Search(s, "\"valve", 1.0));
            Assert.StartsWith("Error while building query from query string '\"valve': ", s.LastErrorMessage);
        }

        [Fact]
        public void ExcludedPhraseAfterAWordDropsItsHits()
        {
            var s = new Searcher(Dir, "");
            // The excluded phrase removes topic 1, which contains "IO board", and leaves topic 3.
            Assert.True(Search(s, "valve -\"IO board\"", 1.0), s.LastErrorMessage);
            Assert.Equal(new[] { 3.0 }, s.GetSearchResults(1.0, 0, 0, false, false).Select(h => h.TopicID));
        }
    }
}
