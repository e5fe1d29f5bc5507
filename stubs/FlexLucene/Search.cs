// Stand-in for FlexLucene.Search, .Search.Highlight, .Search.Spell, .Search.Suggest and
// .Queryparser.Classic of the IKVM-converted Lucene (5.x/6.x query API: BooleanQueryBuilder,
// BoostQuery), handed on to Lucene.Net 4.8 (core, Highlighter, QueryParser).
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Util;

namespace FlexLucene.Search
{
	public class Query
	{
		internal Lucene.Net.Search.Query Inner { get; private set; }

		internal Query(Lucene.Net.Search.Query inner)
		{
			Inner = inner;
		}

		public override string ToString()
		{
			return Inner.ToString();
		}

		public string toString()
		{
			return ToString();
		}
	}

	public class TermQuery : Query
	{
		public TermQuery(FlexLucene.Index.Term term) : base(new Lucene.Net.Search.TermQuery(term.Inner))
		{
		}
	}

	public class MatchAllDocsQuery : Query
	{
		public MatchAllDocsQuery() : base(new Lucene.Net.Search.MatchAllDocsQuery())
		{
		}
	}

	/// <summary>The wrapped query with its score multiplied by the boost.</summary>
	public class BoostQuery : Query
	{
		public BoostQuery(Query query, float f_boost) : base(Boosted(query, f_boost))
		{
		}

		/// <summary>
		/// Unlike Lucene's BoostQuery, which wraps the query and keeps its boost apart, this stub
		/// multiplies the boost into a clone of the inner query. Boosting by 2 and then by 3 gives
		/// one query with boost 6, the caller's query keeps its own boost, and there is no getQuery
		/// or getBoost.
		/// </summary>
		private static Lucene.Net.Search.Query Boosted(Query query, float f_boost)
		{
			Lucene.Net.Search.Query q = (Lucene.Net.Search.Query)query.Inner.Clone();
			q.Boost *= f_boost;
			return q;
		}
	}

	/// <summary>
	/// Lucene 5.1 and later also define FILTER, a required clause that adds no score, but this stub
	/// enum has only these three values.
	/// </summary>
	public enum BooleanClauseOccur
	{
		MUST,
		SHOULD,
		MUST_NOT
	}

	public class BooleanQueryBuilder
	{
		private readonly Lucene.Net.Search.BooleanQuery m_query = new Lucene.Net.Search.BooleanQuery();

		public BooleanQueryBuilder Add(Query query, BooleanClauseOccur occur)
		{
			m_query.Add(query.Inner, occur == BooleanClauseOccur.MUST ? Lucene.Net.Search.Occur.MUST : occur == BooleanClauseOccur.SHOULD ? Lucene.Net.Search.Occur.SHOULD : Lucene.Net.Search.Occur.MUST_NOT);
			return this;
		}

		public Query Build()
		{
			return new Query((Lucene.Net.Search.Query)m_query.Clone());
		}
	}

	public class IndexSearcher
	{
		private readonly Lucene.Net.Search.IndexSearcher m_searcher;

		public IndexSearcher(FlexLucene.Index.DirectoryReader reader)
		{
			m_searcher = new Lucene.Net.Search.IndexSearcher(reader.Inner);
		}

		public TopDocs Search(Query query, int n)
		{
			return new TopDocs(m_searcher.Search(query.Inner, n));
		}

		public FlexLucene.Document.Document Doc(int i_docID)
		{
			return new FlexLucene.Document.Document(m_searcher.Doc(i_docID));
		}

		public Explanation Explain(Query query, int i_docID)
		{
			return new Explanation(m_searcher.Explain(query.Inner, i_docID));
		}

		/// <summary>Expands wildcard, prefix and fuzzy parts into the indexed terms they match.</summary>
		public Query Rewrite(Query query)
		{
			return new Query(m_searcher.Rewrite(query.Inner));
		}
	}

	public class TopDocs
	{
		internal TopDocs(Lucene.Net.Search.TopDocs topDocs)
		{
			TotalHits = topDocs.TotalHits;
			ScoreDocs = topDocs.ScoreDocs.Select(sd => new ScoreDoc(sd.Doc, sd.Score)).ToArray();
		}

		public int TotalHits { get; private set; }
		public ScoreDoc[] ScoreDocs { get; private set; }
	}

	public class ScoreDoc
	{
		internal ScoreDoc(int i_doc, float f_score)
		{
			Doc = i_doc;
			Score = f_score;
		}

		public int Doc { get; private set; }
		public float Score { get; private set; }
	}

	public class Explanation
	{
		private readonly Lucene.Net.Search.Explanation m_explanation;

		internal Explanation(Lucene.Net.Search.Explanation explanation)
		{
			m_explanation = explanation;
		}

		public bool IsMatch()
		{
			return m_explanation.IsMatch;
		}

		public string ToHtml()
		{
			return m_explanation.ToHtml();
		}

		public override string ToString()
		{
			return m_explanation.ToString();
		}
	}
}

namespace FlexLucene.Queryparser.Classic
{
	public class QueryParser
	{
		private readonly Lucene.Net.QueryParsers.Classic.QueryParser m_parser;

		public QueryParser(string str_defaultField, FlexLucene.Analysis.Analyzer analyzer)
		{
			m_parser = new Lucene.Net.QueryParsers.Classic.QueryParser(LuceneVersion.LUCENE_48, str_defaultField, analyzer.Inner);
		}

		public void SetAllowLeadingWildcard(bool b_allow)
		{
			m_parser.AllowLeadingWildcard = b_allow;
		}

		public FlexLucene.Search.Query Parse(string str_query)
		{
			// A syntax error surfaces as Lucene.Net's own ParseException, because the stub neither
			// catches nor wraps it.
			return new FlexLucene.Search.Query(m_parser.Parse(str_query));
		}
	}
}

namespace FlexLucene.Search.Highlight
{
	public class SimpleHTMLFormatter
	{
		internal Lucene.Net.Search.Highlight.SimpleHTMLFormatter Inner { get; } = new Lucene.Net.Search.Highlight.SimpleHTMLFormatter();
	}

	public class QueryScorer
	{
		internal Lucene.Net.Search.Highlight.QueryScorer Inner { get; private set; }

		public QueryScorer(FlexLucene.Search.Query query)
		{
			Inner = new Lucene.Net.Search.Highlight.QueryScorer(query.Inner);
		}
	}

	public class Highlighter
	{
		private readonly Lucene.Net.Search.Highlight.Highlighter m_highlighter;

		public Highlighter(SimpleHTMLFormatter formatter, QueryScorer scorer)
		{
			m_highlighter = new Lucene.Net.Search.Highlight.Highlighter(formatter.Inner, scorer.Inner);
		}

		public TextFragment[] GetBestTextFragments(FlexLucene.Analysis.TokenStream tokenStream, string str_text, bool b_mergeContiguousFragments, int i_maxNumFragments)
		{
			return m_highlighter.GetBestTextFragments(tokenStream.Inner, str_text, b_mergeContiguousFragments, i_maxNumFragments)
				.Select(f => f == null ? null : new TextFragment(f)).ToArray();
		}
	}

	public class TextFragment
	{
		private readonly Lucene.Net.Search.Highlight.TextFragment m_fragment;

		internal TextFragment(Lucene.Net.Search.Highlight.TextFragment fragment)
		{
			m_fragment = fragment;
		}

		public float GetScore()
		{
			return m_fragment.Score;
		}

		public override string ToString()
		{
			return m_fragment.ToString();
		}
	}

	/// <summary>
	/// Lucene's WeightedTerm also carries a weight with getWeight, but this stub keeps only the
	/// term text.
	/// </summary>
	public class WeightedTerm
	{
		private readonly string m_term;

		internal WeightedTerm(string str_term)
		{
			m_term = str_term;
		}

		public string GetTerm()
		{
			return m_term;
		}
	}

	public static class QueryTermExtractor
	{
		/// <summary>The terms a query searches for, each once.</summary>
		public static WeightedTerm[] GetTerms(FlexLucene.Search.Query query)
		{
			ISet<Lucene.Net.Index.Term> terms = new HashSet<Lucene.Net.Index.Term>();
			try
			{
				query.Inner.ExtractTerms(terms);
			}
			catch (System.NotSupportedException)
			{
				// Queries that are not rewritten yet (wildcards, fuzzy) hold no terms of their own.
			}
			return terms.Select(t => t.Text).Distinct().Select(t => new WeightedTerm(t)).ToArray();
		}
	}
}

namespace FlexLucene.Search.Spell
{
	/// <summary>Every distinct term indexed in one field, in index order.</summary>
	public class LuceneDictionary
	{
		private readonly Lucene.Net.Index.IndexReader m_reader;
		private readonly string m_field;

		public LuceneDictionary(FlexLucene.Index.DirectoryReader reader, string str_field)
		{
			m_reader = reader.Inner;
			m_field = str_field;
		}

		public FlexLucene.Util.BytesRefIterator GetEntryIterator()
		{
			Lucene.Net.Index.Terms terms = Lucene.Net.Index.MultiFields.GetTerms(m_reader, m_field);
			return new TermsIterator(terms == null ? null : terms.GetEnumerator());
		}

		private class TermsIterator : FlexLucene.Util.BytesRefIterator
		{
			private readonly Lucene.Net.Index.TermsEnum m_terms;

			public TermsIterator(Lucene.Net.Index.TermsEnum terms)
			{
				m_terms = terms;
			}

			public override FlexLucene.Util.BytesRef Next()
			{
				if (m_terms == null || !m_terms.MoveNext())
					return null;
				// Lucene's iterator may hand back the same reused BytesRef, but each value here is
				// a deep copy, so it stays valid after the next call.
				return new FlexLucene.Util.BytesRef(BytesRef.DeepCopyOf(m_terms.Term));
			}
		}
	}
}

namespace FlexLucene.Search.Suggest
{
	/// <summary>
	/// Searcher.cs imports this namespace but calls nothing from it; this type only makes the
	/// namespace exist.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
