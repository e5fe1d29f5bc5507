// Example for part 068 (full-text search): does the help layer's part. It indexes a few help
// topics into a temp folder, writes a query configuration, then searches, pages the hits, asks
// for suggestions and facet values through Jaldevia.Searcher, and prints what comes back.
using System;
using System.IO;
using Jaldevia;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;

static class Program
{
	static void Main()
	{
		string dir = Path.Combine(Path.GetTempPath(), "JaldeviaSearch-" + Guid.NewGuid().ToString("N"));
		string index = Path.Combine(dir, "index");
		System.IO.Directory.CreateDirectory(dir);

		// The empty stop-word set keeps words such as "the" and "by" in the index instead of
		// dropping them during analysis.
		var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48, CharArraySet.EMPTY_SET);
		// Disposing the IndexWriter at the end of this block commits the four documents, so the
		// Searcher created below can see them.
		using (var writer = new IndexWriter(FSDirectory.Open(index), new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
		{
			Add(writer, "1", "en", "IO board", "Open the valve by writing 1 to the valve output of the IO board.");
			Add(writer, "2", "en", "Rack", "The rack holds the power supply and the boards.");
			Add(writer, "3", "en", "Valves", "A valve driver needs the high-side output; see the valve wiring.");
			// This German topic has no "valve" token, and its language field holds "de" rather
			// than "en".
			Add(writer, "4", "de", "Ventil", "Das Ventil wird ueber den Ausgang geoeffnet.");
		}
		string config = Path.Combine(dir, "QueryConfiguration.xml");
		File.WriteAllText(config, "<QueryConfiguration><Language><SearchInAllLanguages>false</SearchInAllLanguages></Language>"
			+ "<Facets><Facet><MetaKey>language</MetaKey></Facet></Facets></QueryConfiguration>");

		var searcher = new Searcher(dir, "<b>###HIGHLIGHTED_CONTENT###</b> TOPIC_CONTENT[60]");
		// The false return or LastErrorMessage printed on the next line is how a failed search
		// shows up here; SearchFor itself is not wrapped in a try block.
		bool ok = searcher.SearchFor("valve", null, index, 10, 1.0, config, "language", "en", "", "", false);
		Console.WriteLine("SearchFor(\"valve\"): " + ok + " " + searcher.LastErrorMessage);
		Console.WriteLine("hits: " + searcher.GetNumberOfHitsFromSearchResults(1.0));
		Console.WriteLine("query: " + searcher.GetUsedQueryAsString(1.0));
		foreach (LuceneResult r in searcher.GetSearchResults(1.0, 0, 0, false, false))
			Console.WriteLine("  topic " + r.TopicID + " score " + r.Score.ToString("0.000") + " matching [" + string.Join(",", r.MatchingTerms) + "]: " + r.Content);
		Console.WriteLine("highlight terms: " + string.Join(", ", searcher.GetHighlightTermsForSearch(1.0)));
		Console.WriteLine("suggestions for \"val\": " + string.Join(", ", searcher.GetSuggestions("val", index, "en", "language", "", null, config, "", "*", "", "", true)));
		Console.WriteLine("facet values of \"language\": " + string.Join(", ", searcher.GetFacetValues("language", index)));
		// The recursive delete removes the index and the configuration file, but only if nothing
		// above has thrown.
		System.IO.Directory.Delete(dir, true);
	}

	/// <summary>
	/// StringField keeps the topic ID and language as one untokenized term, so they only match
	/// exactly, for example "en". TextField values are split into terms by the analyzer. All five
	/// fields are stored, so they can be read back from a hit.
	/// </summary>
	static void Add(IndexWriter writer, string topic, string language, string title, string content)
	{
		writer.AddDocument(new Document
		{
			new StringField("topicID", topic, Field.Store.YES),
			new StringField("language", language, Field.Store.YES),
			new TextField("title", title, Field.Store.YES),
			new TextField("breadcrumb_title", "Help > " + title, Field.Store.YES),
			new TextField("contents", content, Field.Store.YES),
		});
	}
}
