using FlexLucene.Index;
using FlexLucene.Search;
using FlexLucene.Search.Highlight;
using System.Collections.Generic;

namespace Jaldevia
{
	partial class Searcher
	{
		/// <summary>
		/// Adds to list_terms each term the query stands for in the index: wildcard and fuzzy
		/// parts are first expanded into the indexed words they match.
		/// </summary>
		void GetTermsFromQuery(Query query, IndexSearcher indexSearcher, List<string> list_terms)
		{
			foreach (WeightedTerm term in QueryTermExtractor.GetTerms(indexSearcher.Rewrite(query)))
			{
				if (!list_terms.Contains(term.GetTerm()))
					list_terms.Add(term.GetTerm());
			}
		}

		/// <summary>
		/// Sorts the query's terms by whether the document's content holds them.
		/// </summary>
		void GetMatchingTermsFromQuery(Query query, IndexSearcher indexSearcher, int i_docID, List<string> list_matchingTerms, List<string> list_notMatchingTerms)
		{
			foreach (WeightedTerm term in QueryTermExtractor.GetTerms(query))
			{
				string str_term = term.GetTerm();
				bool b_matches = indexSearcher.Explain(new TermQuery(new Term(Indexer.INDEX_FIELD_CONTENT, str_term)), i_docID).IsMatch();
				List<string> list = b_matches ? list_matchingTerms : list_notMatchingTerms;
				if (!list.Contains(str_term))
					list.Add(str_term);
			}
		}
	}
}
