// Stand-in for FlexLucene.Analysis.* of the IKVM-converted Lucene: analyzers and token streams,
// handed on to Lucene.Net 4.8 (Lucene.Net.Analysis.Common).
using Lucene.Net.Util;

namespace FlexLucene.Analysis
{
	public abstract class Analyzer
	{
		internal Lucene.Net.Analysis.Analyzer Inner { get; private set; }

		protected Analyzer(Lucene.Net.Analysis.Analyzer inner)
		{
			Inner = inner;
		}

		public FlexLucene.Analysis.TokenStream TokenStream(string str_field, string str_text)
		{
			return new FlexLucene.Analysis.TokenStream(Inner.GetTokenStream(str_field, str_text));
		}
	}

	public class TokenStream
	{
		internal Lucene.Net.Analysis.TokenStream Inner { get; private set; }

		internal TokenStream(Lucene.Net.Analysis.TokenStream inner)
		{
			Inner = inner;
		}
	}
}

namespace FlexLucene.Analysis.Util
{
	public class CharArraySet
	{
		internal Lucene.Net.Analysis.Util.CharArraySet Inner { get; private set; }

		public CharArraySet(int i_startSize, bool b_ignoreCase)
		{
			// The stub pins the match version to LUCENE_48 for every stop set and analyzer it
			// builds, while the 5.x Java classes it imitates take no version argument.
			Inner = new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_48, i_startSize, b_ignoreCase);
		}

		public bool Add(string str_word)
		{
			return Inner.Add(str_word);
		}
	}
}

namespace FlexLucene.Analysis.Core
{
	public class SimpleAnalyzer : Analyzer
	{
		public SimpleAnalyzer() : base(new Lucene.Net.Analysis.Core.SimpleAnalyzer(LuceneVersion.LUCENE_48))
		{
		}
	}
}

namespace FlexLucene.Analysis.Standard
{
	public class StandardAnalyzer : Analyzer
	{
		public StandardAnalyzer(FlexLucene.Analysis.Util.CharArraySet stopWords) : base(new Lucene.Net.Analysis.Standard.StandardAnalyzer(LuceneVersion.LUCENE_48, stopWords.Inner))
		{
		}
	}
}

namespace FlexLucene.Analysis.De
{
	public class GermanAnalyzer : Analyzer
	{
		public GermanAnalyzer(FlexLucene.Analysis.Util.CharArraySet stopWords) : base(new Lucene.Net.Analysis.De.GermanAnalyzer(LuceneVersion.LUCENE_48, stopWords.Inner))
		{
		}
	}
}
