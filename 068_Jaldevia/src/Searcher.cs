/*
 * Runs Lucene searches over an on-disk index and keeps each result set under a numeric ID chosen
 * by the caller, so later calls can page through hits, compare facet counts, list highlight terms
 * and show the query used. SearchFor must run first for an ID. The other per-ID methods look the
 * entry up in the shared dictionary and report failure through LastErrorMessage instead of
 * throwing. One DirectoryReader and one QueryConfiguration are loaded on first use and then shared
 * by searching, suggestions and facet listing. Suggestions turn the typed input into query texts,
 * run them with growing hit limits and pull highlighted words out of the matching content.
 */
using FlexLucene.Analysis;
using FlexLucene.Analysis.Core;
using FlexLucene.Document;
using FlexLucene.Index;
using FlexLucene.Search;
using FlexLucene.Search.Highlight;
using FlexLucene.Search.Spell;
using FlexLucene.Search.Suggest;
using FlexLucene.Store;
using FlexLucene.Util;
using java.lang;
using java.nio.file;
using java.util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Jaldevia
{
	partial class Searcher
	{
		/// <summary>
		/// Guards the one-time opening of m_indexReader; because it is static, it serialises that
		/// step across all Searcher instances.
		/// </summary>
		private static readonly object _lockInitIndexReader = new object();
		/// <summary>
		/// Upper bound on collected suggestions. The suggestion loops stop once the list reaches
		/// it, and it scales their hit limits: 10 × 10 = 100 documents, then 10 × 100 = 1000.
		/// </summary>
		public static int MAX_NUMBER_OF_SUGGESTIONS = 10;
		public static int MAX_NUMBER_OF_HIGHLIGHTS = 20;

		/// <summary>
		/// Length at which result content is cut and given a trailing "...";
		/// AnalyzeSearchResultTemplate can replace it from a TOPIC_CONTENT[n] marker.
		/// </summary>
		public int MAX_NUMBER_OF_CHARACTERS_FOR_TOPIC_CONTENT = 500;

		public static string VARIABLE_HIGHLIGHTED_TEXT = "###HIGHLIGHTED_CONTENT###";
		/// <summary>
		/// Searched for case-insensitively in the result template; the integer between it and the
		/// next closing bracket sets the content length.
		/// </summary>
		public static string VARIABLE_TOPIC_CONTENT_START = "TOPIC_CONTENT[";
		public static string VARIABLE_TOPIC_CONTENT_END = "]";
		public LanguageData LanguageDataHelper { get; private set; } = null;
		public string LastErrorMessage { get; private set; }
		/// <summary>
		/// Result state for each search ID supplied by the caller; TryAdd rejects a reused ID, so
		/// each ID is stored once.
		/// </summary>
		ConcurrentDictionary<double, SearchData> mmap_searches = new ConcurrentDictionary<double, SearchData>();
		/// <summary>
		/// Opened on first use with the first index path given, then reused by every later call
		/// whatever path that call passes.
		/// </summary>
		DirectoryReader m_indexReader = null;
		/// <summary>
		/// Cached after the first successful read; later configuration file arguments are ignored
		/// while it is set.
		/// </summary>
		QueryConfiguration m_query_configuration = null;

		/// <summary>
		/// Names of fields indexed with positions, filled once when the reader opens and passed to
		/// every QueryBuilder; a field present in several segments is added once per segment.
		/// </summary>
		List<string> ListOfFieldsUsableForPhraseSearches = new List<string>();

		/// <summary>
		/// One text to run as a suggestion query. IsQuotedTerm marks the phrase built from a whole
		/// multi-word input, whose suggestion is that phrase itself and not a highlighted word.
		/// </summary>
		private class SuggestSearchTerm
		{
			public SuggestSearchTerm(string term, bool isQuotedTerm)
			{
				IsQuotedTerm = isQuotedTerm;
				Term = term;
			}

			public bool IsQuotedTerm { get; private set; }
			public string Term { get; private set; }
		}

		private class SuggestionResult
		{
			public SuggestionResult(string term, long l_sorting_value)
			{
				SortingValue = l_sorting_value;
				Term = term;
			}

			public long SortingValue { get; private set; }
			public string Term { get; private set; }
		}

		/// <summary>
		/// The template is read here so the content length limit is in place before any results are
		/// fetched.
		/// </summary>
		public Searcher(string str_directory_with_stoplists, string str_searchResultTemplate)
		{
			LanguageDataHelper = new LanguageData(str_directory_with_stoplists);
			AnalyzeSearchResultTemplate(str_searchResultTemplate);
			LastErrorMessage = "";
		}

		/// <summary>
		/// Closes the shared index reader when the instance is finalised.
		/// </summary>
		~Searcher()
		{
			if (m_indexReader != null)
			{
				m_indexReader.Close();
			}
		}


		/// <summary>
		/// Runs a query and stores its state under d_searchID for the paging and facet methods. An
		/// empty query stores an EmptySearch entry with zero hits and does not touch the index.
		/// With b_matchSimilarWords, each term gathered from the first query is appended as a
		/// prefix and a fuzzy variant: the terms haus and bau add " haus* haus~ bau* bau~", and the
		/// query is built again. Returns false and sets LastErrorMessage on failure; a duplicate ID
		/// appends to the earlier message instead of replacing it.
		/// </summary>
		public bool SearchFor(string str_search_for, string str_extra_query_data_as_xml_string, string str_index_path, int i_max_hits, double d_searchID, string str_file_with_query_configuration, string str_languageMetaKey, string str_languageToSearchIn, string str_otherLanguages, string str_wanted_analyzer, bool b_matchSimilarWords)
		{
			bool b_ret = true;
			try
			{
				if (string.IsNullOrEmpty(str_search_for))
				{
					SearchData sd = new SearchData();
					sd.SearchType = SearchData.SearchTypes.EmptySearch;
					sd.TotalHits = 0;
					sd.IndexPath = str_index_path;
					if (!mmap_searches.TryAdd(d_searchID, sd))
					{
						LastErrorMessage += "Could not save search data.";
						b_ret = false;
					}
				}
				else
				{
					// Must come before the IndexSearcher is created, so that m_indexReader and the
					// phrase field list exist.
					InitIndexReader(str_index_path);
					IndexSearcher indexSearcher = new IndexSearcher(m_indexReader);
					if (m_query_configuration == null)
					{
						m_query_configuration = new QueryConfiguration();
						// A failed read resets the cache to null, so the next call tries the file
						// again.
						if (!m_query_configuration.ReadFromFile(str_file_with_query_configuration))
						{
							LastErrorMessage = "Could not read query configuration file: " + str_file_with_query_configuration;
							m_query_configuration = null;
							return false;
						}
					}

					FlexLucene.Analysis.Analyzer analyzer = LanguageDataHelper.SelectAnalyzer(str_languageToSearchIn, str_wanted_analyzer);

					// Trailing operators, unbalanced parentheses and similar input are removed
					// first, because the parser would otherwise throw.
					string str_search_for_2 = MakeValidSearchString(str_search_for);
					QueryBuilder queryBuilder = new QueryBuilder(str_search_for_2, str_extra_query_data_as_xml_string, m_query_configuration, str_languageMetaKey, str_languageToSearchIn, str_otherLanguages, analyzer, ListOfFieldsUsableForPhraseSearches);
					Query query = queryBuilder.GetQuery();

					if (b_matchSimilarWords)
					{
						List<string> list_terms = new List<string>();
						List<string> list_similar_terms = new List<string>();
						List<string> wildcardList = new List<string>();
						// The first query is only analysed for its terms; wildcard stems from the
						// analysis are merged in without duplicates.
						GetTermsFromQuery(queryBuilder.GetSimpleQueryForQueryAnalysis(list_similar_terms, wildcardList), indexSearcher, list_terms);
						foreach(string str_wc in wildcardList)
						{
							if (!list_terms.Contains(str_wc))
								list_terms.Add(str_wc);
						}
						
						string str_similarWords = "";
						foreach (string str in list_terms)
						{
							str_similarWords += " " + str + "*";
							str_similarWords += " " + str + "~";
						}
						str_search_for_2 += str_similarWords;
						queryBuilder = new QueryBuilder(str_search_for_2, str_extra_query_data_as_xml_string, m_query_configuration, str_languageMetaKey, str_languageToSearchIn, str_otherLanguages, analyzer, ListOfFieldsUsableForPhraseSearches);
						query = queryBuilder.GetQuery();
					}

					if (query == null)
					{
						if (!string.IsNullOrEmpty(queryBuilder.LastError))
						{
							LastErrorMessage = "Error while building query from query string '" + str_search_for + "': " + queryBuilder.LastError;
						}
						else
						{
							LastErrorMessage = "Error while building query from query string '" + str_search_for + "'.";
						}
						return false;
					}

					// Only the first i_max_hits hits are kept. TotalHits still counts all matches,
					// and GetSearchResults searches again when a page reaches past the kept hits.
					TopDocs topDocs = indexSearcher.Search(query, i_max_hits);
					ScoreDoc[] hits = topDocs.ScoreDocs;
					int totalHits = topDocs.TotalHits;

					SearchData sd = new SearchData();
					sd.SearchType = SearchData.SearchTypes.NormalSearch;
					// The searcher, builder and query are kept so that later calls can rerun,
					// explain and vary this query.
					sd.Searcher = indexSearcher;

					sd.Hits = hits;
					sd.TotalHits = totalHits;
					sd.MaxHits = i_max_hits;


					sd.Query = query;
					sd.QueryBuilder = queryBuilder;
					sd.IndexPath = str_index_path;
					sd.WantedAnalyzer = str_wanted_analyzer;
					sd.MatchSimilarWords = b_matchSimilarWords;

					if (!mmap_searches.TryAdd(d_searchID, sd))
					{
						LastErrorMessage += "Could not save search data.";
						b_ret = false;
					}
				}
			}
			catch (System.Exception ex)
			{
				LastErrorMessage = "Exception: " + ex.Message + " --- StackTrace: " + ex.StackTrace;
				b_ret = false;
			}
			return b_ret;
		}

		private void InitIndexReader(string str_index_path)
		{
			lock (_lockInitIndexReader)
			{
				if (m_indexReader == null)
				{
					// No extra path segments are passed, so str_index_path is the whole path.
					java.nio.file.Path path = Paths.get(str_index_path, new string[0]);
					FSDirectory directory = FSDirectory.Open(path);
					m_indexReader = DirectoryReader.Open(directory);

					java.util.List l = m_indexReader.Leaves();
					if (l != null)
					{
						for (int i = 0; i < l.size(); i++)
						{
							LeafReaderContext leaf = (LeafReaderContext)l.get(i);
							FieldInfos finfos = leaf.Reader().GetFieldInfos();
							for (int j = 0; j < finfos.Size(); j++)
							{
								FieldInfo f = finfos.FieldInfo(j);
								if (f != null)
								{
									string name = f.Name;
									IndexOptions io = f.GetIndexOptions();
									// Only fields with positions, with or without offsets,
									// qualify, because phrase queries need term positions.
									int compareToResult = io.compareTo(IndexOptions.DOCS_AND_FREQS_AND_POSITIONS_AND_OFFSETS);
									int compareToResult2 = io.compareTo(IndexOptions.DOCS_AND_FREQS_AND_POSITIONS);
									if (compareToResult == 0 || compareToResult2 == 0)
										ListOfFieldsUsableForPhraseSearches.Add(name);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Lists the query's terms plus its wildcard stems, without duplicates, for highlighting.
		/// An unknown ID ends in the catch block, which sets LastErrorMessage and returns an empty
		/// list.
		/// </summary>
		public List<string> GetHighlightTermsForSearch(double d_searchID)
		{
			List<string> returnHighlightTerms = new List<string>();
			try
			{
				if (mmap_searches.ContainsKey(d_searchID))
				{
					SearchData sr = null;
					if (mmap_searches.TryGetValue(d_searchID, out sr))
					{
						List<string> list_terms = new List<string>();
						List<string> list_similar_terms = new List<string>();
						List<string> wildcardList = new List<string>();
						GetTermsFromQuery(sr.QueryBuilder.GetSimpleQueryForQueryAnalysis(list_similar_terms, wildcardList), sr.Searcher, list_terms);

						foreach (string str_wc in wildcardList)
						{
							if (!list_terms.Contains(str_wc))
								list_terms.Add(str_wc);
						}

						return list_terms;
					}
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}
				else
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}
			}
			catch (System.Exception e)
			{
				LastErrorMessage = "Exception: " + e.Message + " --- StackTrace:\r\n" + e.StackTrace;
			}
			return returnHighlightTerms;
		}
		/// <summary>
		/// Returns the stored count of all matches, not the number of kept hits; returns 0 with
		/// LastErrorMessage set when the ID is unknown.
		/// </summary>
		public int GetNumberOfHitsFromSearchResults(double d_searchID)
		{
			int i_ret = 0;
			try
			{
				if (mmap_searches.ContainsKey(d_searchID))
				{
					SearchData sr = null;
					if (mmap_searches.TryGetValue(d_searchID, out sr))
						i_ret = sr.TotalHits;
					else
					{
						throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
					}
				}
				else
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}
			}
			catch (System.Exception e)
			{
				LastErrorMessage = "Exception: " + e.Message + " --- StackTrace:\r\n" + e.StackTrace;
			}
			return i_ret;
		}
		/// <summary>
		/// Returns the query text for a normal search and "" for an empty one. On failure it
		/// returns the error message itself, so the caller gets a string either way.
		/// </summary>
		public string GetUsedQueryAsString(double d_searchID)
		{
			string str_ret = "";
			try
			{
				if (mmap_searches.ContainsKey(d_searchID))
				{
					SearchData sr = null;
					if (mmap_searches.TryGetValue(d_searchID, out sr))
					{
						if (sr.SearchType == SearchData.SearchTypes.NormalSearch)
							str_ret = sr.Query.ToString();
						else
							str_ret = "";
					}
					else
					{
						throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
					}
				}
				else
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}
			}
			catch (System.Exception e)
			{
				LastErrorMessage = "Exception: " + e.Message + " --- StackTrace:\r\n" + e.StackTrace;
				str_ret = LastErrorMessage;
			}
			return str_ret;
		}

		/// <summary>
		/// Builds result objects for hits i_range_start to i_range_end, both included. Passing 0
		/// and 0 means the whole first page: with MaxHits 20 the end becomes 19, which gives 20
		/// records. An invalid range throws and is caught, returning an empty list with
		/// LastErrorMessage set; this includes 0 and 0 on a search with no hits. An empty search
		/// returns an empty list with no error.
		/// </summary>
		public List<LuceneResult> GetSearchResults(double d_searchID, int i_range_start, int i_range_end, bool b_with_explain, bool b_explain_in_html)
		{
			List<LuceneResult> returnValue = new List<LuceneResult>();
			try
			{
				if (!mmap_searches.ContainsKey(d_searchID))
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}
				SearchData sr = null;
				if (!mmap_searches.TryGetValue(d_searchID, out sr))
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}

				if (sr.SearchType == SearchData.SearchTypes.NormalSearch)
				{
					if (i_range_start == 0 && i_range_end == 0 && sr.TotalHits > 0)
					{
						i_range_end = sr.MaxHits - 1;
					}

					if (i_range_start < i_range_end && i_range_start >= 0)
					{
						// When the range reaches past the kept hits, the query is rerun and the
						// new hits replace the stored ones. Example: with 20 kept hits, a range of
						// 20 to 39 reruns the search for 40 hits, and later pages reuse them.
						if (i_range_start > sr.Hits.Length || i_range_end > sr.Hits.Length)
						{
							int i_new_max_hits = i_range_end + 1;
							TopDocs topDocs = sr.Searcher.Search(sr.Query, i_new_max_hits);
							sr.Hits = topDocs.ScoreDocs;
						}

						int i_number_of_records = i_range_end - i_range_start + 1;
						// Skip and Take accept a range past the last hit and return fewer records,
						// not an error.
						System.Collections.Generic.IEnumerable<FlexLucene.Search.ScoreDoc> hits = sr.Hits.Skip(i_range_start).Take(i_number_of_records);

						List<string> list_terms = new List<string>();
						List<string> list_similar_terms = new List<string>();
						List<string> wildcardList = new List<string>();
						// Query terms and wildcard stems are gathered once per page and shared by
						// every hit below.
						GetTermsFromQuery(sr.QueryBuilder.GetSimpleQueryForQueryAnalysis(list_similar_terms, wildcardList), sr.Searcher, list_terms);

						foreach (string str_wc in wildcardList)
						{
							if (!list_terms.Contains(str_wc))
								list_terms.Add(str_wc);
						}

						for (int i = 0; i < hits.Count(); i++)
						{
							ScoreDoc sd = hits.ElementAt(i);
							if (sd != null)
							{
								Document document = sr.Searcher.Doc(sd.Doc);

								string str_content = document.GetField(Indexer.INDEX_FIELD_CONTENT).StringValue();
								if (!string.IsNullOrEmpty(str_content))
								{
									// Content of exactly the limit length is also cut: with a
									// limit of 500, a 500-character text gains "...".
									if (str_content.Length >= MAX_NUMBER_OF_CHARACTERS_FOR_TOPIC_CONTENT)
									{
										str_content = str_content.Substring(0, MAX_NUMBER_OF_CHARACTERS_FOR_TOPIC_CONTENT) + "...";
									}
								}

								string str_topicNumber = document.Get("topicID");//this is the fieldname, see Indexer.cs@'doc.Set'
								double d_topicNumber = 0;
								// A hit whose topicID does not parse as a number is left out of
								// the result.
								if (double.TryParse(str_topicNumber, out d_topicNumber))
								{
									LuceneResult lr = new LuceneResult();
									if (b_with_explain)
									{
										if (b_explain_in_html)
											lr.Explain = sr.Searcher.Explain(sr.Query, sd.Doc).ToHtml();
										else
											lr.Explain = sr.Searcher.Explain(sr.Query, sd.Doc).ToString();
									}

									List<string> list_notMatchingTermsFromQuery = new List<string>();
									List<string> list_matchingTermsFromQuery = new List<string>();
									// Matching is judged per document against the query without
									// wildcard entries; the wildcard stems are sorted into the two
									// lists below.
									GetMatchingTermsFromQuery(sr.QueryBuilder.GetSimpleQueryForQueryAnalysisWithoutWildcardEntries(), sr.Searcher, sd.Doc, list_matchingTermsFromQuery, list_notMatchingTermsFromQuery);
									//wildcardList contains every term starting with "asodf*" for example. We have to move it from list_notMatching to list_matching if the matching term starts with "asdoaf" for example.
									foreach (string str_wc in wildcardList)
									{
										bool b_isWildcardStartOfWord = false;
										// A stem counts as matching when any gathered query term
										// starts with it, for example stem lern and term lernziel.
										// It is removed from the not-matching list either way.
										foreach (string str_term in list_terms)
										{
											if (str_term.StartsWith(str_wc))
											{
												b_isWildcardStartOfWord = true;
												break;
											}
										}
										if (b_isWildcardStartOfWord)
										{
											if (!list_matchingTermsFromQuery.Contains(str_wc))
												list_matchingTermsFromQuery.Add(str_wc);
										}
										if (list_notMatchingTermsFromQuery.Contains(str_wc))
										{
											list_notMatchingTermsFromQuery.Remove(str_wc);
										}
									}
									// Every gathered term not yet placed is added as not matching,
									// so the two lists together cover all query terms.
									foreach (string s in list_terms)
									{
										if (!list_matchingTermsFromQuery.Contains(s))
										{
											if (!list_notMatchingTermsFromQuery.Contains(s))//not every term in "terms" is contained in the wildcardList as well
											{
												list_notMatchingTermsFromQuery.Add(s);
											}
										}
									}

									lr.Score = sd.Score;
									lr.TopicID = d_topicNumber;
									lr.Content = str_content;
									lr.MatchingTerms = list_matchingTermsFromQuery;
									lr.NotMatchingTerms = list_notMatchingTermsFromQuery;
									returnValue.Add(lr);
								}
							}
						}
					}
					else
					{
						throw new System.Exception("Range is invalid. Range start: " + i_range_start.ToString() + " - range end: " + i_range_end.ToString());
					}
				}
			}
			catch (System.Exception e)
			{
				LastErrorMessage = "Exception: " + e.Message + " --- StackTrace:\r\n" + e.StackTrace;
			}
			return returnValue;
		}
		/// <summary>
		/// Reports how many hits the stored search gains or loses when a facet is added or removed.
		/// The changed query runs with a limit of 1 because only TotalHits is needed: 50 stored
		/// hits and 30 new hits give -20. For an empty search i_ret is the stored total.
		/// str_occur_not_used_anymore is not read. Returns false with LastErrorMessage set on any
		/// failure.
		/// </summary>
		public bool GetChangeInNumberOfSearchResultsForFacet(double d_searchID, string str_metaKey, string str_metaValue, bool b_add_this_facet, bool b_is_combined_facet, string str_occur_not_used_anymore, out int i_ret)
		{
			i_ret = 0;
			try
			{
				if (!mmap_searches.ContainsKey(d_searchID))
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}
				SearchData sr = null;
				if (!mmap_searches.TryGetValue(d_searchID, out sr))
				{
					throw new System.Exception("No data found for searchID '" + d_searchID.ToString() + "'.");
				}

				if (sr.SearchType != SearchData.SearchTypes.EmptySearch)
				{

					// The builder derives a variant of its stored query with the facet added or
					// removed; a null result is reported as an error below.
					Query new_query = sr.QueryBuilder.GetQueryWithNewFacet(str_metaKey, str_metaValue, b_add_this_facet, b_is_combined_facet);

					//str_occur_not_used_anymore == "SHOULD", b_add_this_facet == true => handled in 'GetQUeryWithNewFacet()'
					//str_occur_not_used_anymore == "SHOULD", b_add_this_facet == false => handled in 'GetQUeryWithNewFacet()'
					//str_occur_not_used_anymore == "MUST",   b_add_this_facet == true => handled in 'GetQUeryWithNewFacet()'
					//str_occur_not_used_anymore == "MUST",   b_add_this_facet == false => handled in 'GetQUeryWithNewFacet()'
					if (new_query != null)
					{
						TopDocs td = sr.Searcher.Search(new_query, 1);
						int i_new_totalHits = td.TotalHits;
						i_ret = (i_new_totalHits - sr.TotalHits);
					}
					else
					{
						throw new System.Exception("created invalid query with metaKey '" + str_metaKey + "' and metaValue '" + str_metaValue + "'.");
					}
				}
				else
				{
					i_ret = sr.TotalHits;
				}
			}
			catch (System.Exception e)
			{
				LastErrorMessage = "Exception: " + e.Message + " --- StackTrace:\r\n" + e.StackTrace;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Collects suggestions from the top i_max_number_of_top_docs hits of one query into
		/// list_ret. It returns how many hits the search yielded, which the caller compares between
		/// rounds. For each document the highlighter is asked for 10-character fragments, then
		/// 100-character ones, stopping at the first size that yields a new word. A document whose
		/// content cannot be read or highlighted is skipped.
		/// </summary>
		int InternalFindSuggestions(int i_max_number_of_top_docs, IndexSearcher indexSearcher, Query query, string str_languageToSearchIn, string str_wanted_analyzer, ref List<string> list_ret, SuggestSearchTerm searchFor, string str_searchFor, Highlighter highlighter)
		{
			TopDocs topDocs = indexSearcher.Search(query, i_max_number_of_top_docs);
			// Uppercased copies of the words taken in this call, used for case-insensitive
			// deduplication within the call.
			List<string> list_uppercase = new List<string>();

			int i_numberOfTopDocs = topDocs.ScoreDocs.Count();
			foreach (ScoreDoc scoreDoc in topDocs.ScoreDocs)
			{
				try
				{
					int i_docID = scoreDoc.Doc;
					Document doc = indexSearcher.Doc(i_docID);
					string _str_content_ = doc.Get(Indexer.INDEX_FIELD_CONTENT);

					int i_max_chars = 10;

					while (i_max_chars <= 100)
					{
						if (!(list_ret.Count < MAX_NUMBER_OF_SUGGESTIONS))
						{
							break;
						}

						bool b_loopAgain = false;

						// A new token stream is made for each highlighter pass, because reading a
						// stream consumes it.
						TokenStream tokenStream = new FlexLucene.Analysis.Core.SimpleAnalyzer().TokenStream(Indexer.INDEX_FIELD_CONTENT, _str_content_);
						TextFragment[] fragments = highlighter.GetBestTextFragments(tokenStream, _str_content_, false, i_max_chars);

						for (int j = 0; j < fragments.Length; j++)
						{
							if ((fragments[j] != null) && (fragments[j].GetScore() > 0))
							{
								string term = "";
								// For the quoted phrase the suggestion is the phrase as built,
								// quotes included, not the highlighted word.
								if (searchFor.IsQuotedTerm)
									term = str_searchFor;
								else
									term = ExtractTermFromHighlightedText(fragments[j].ToString());

								if (!list_uppercase.Contains(term.ToUpper()))
								{
									if (!list_ret.Contains(term))
										list_ret.Add(term);
									list_uppercase.Add(term.ToUpper());
									b_loopAgain = true;
								}
							}
						}

						// If this size gave no new word, the fragment widens tenfold from 10 to
						// 100; past 100 the loop ends.
						if (!b_loopAgain)
						{
							i_max_chars *= 10;
						}
						else
						{
							break;
						}
					}

					if (!(list_ret.Count < MAX_NUMBER_OF_SUGGESTIONS))
					{
						break;
					}
				}
				catch (System.Exception)
				{ /*Can happen when document is not indexed in the wanted analyzer, just ignore ex in such a case.*/ }
			}
			return i_numberOfTopDocs;
		}

		/// <summary>
		/// Turns the input into suggestion query texts and runs each one with a growing hit limit
		/// until enough suggestions are found. Errors are caught, including an unreadable
		/// configuration file or an empty input. They leave list_ret with whatever was gathered so
		/// far, and LastErrorMessage holds the message without a stack trace.
		/// </summary>
		void BuildSearchTermsAndFindSuggestions(string str_index_path, string str_input, string str_prefix, string str_postfix, string str_operator_for_combining_terms, string str_file_with_query_configuration, ref List<string> list_ret, string str_extra_query_data_as_xml_string, string str_languageMetaKey, string str_languageToSearchIn, string str_otherLanguages, string str_wanted_analyzer)
		{
			try
			{
				InitIndexReader(str_index_path);
				List<SuggestSearchTerm> list_searchFor = new List<SuggestSearchTerm>();
				CreateSuggestionSearchTerms(str_input, str_prefix, str_postfix, str_operator_for_combining_terms, list_searchFor);

				IndexSearcher indexSearcher = new IndexSearcher(m_indexReader);
				if (m_query_configuration == null)
				{
					m_query_configuration = new QueryConfiguration();
					if (!m_query_configuration.ReadFromFile(str_file_with_query_configuration))
					{
						LastErrorMessage = "Could not read query configuration file: " + str_file_with_query_configuration;
						m_query_configuration = null;
						throw new System.Exception(LastErrorMessage);
					}
				}

				foreach(SuggestSearchTerm sst in list_searchFor)
				{
					// A full list stops further unquoted terms, but the quoted phrase is still
					// searched.
					if (!sst.IsQuotedTerm &&
						!(list_ret.Count < MAX_NUMBER_OF_SUGGESTIONS))
					{
						break;
					}
					string str_searchFor = sst.Term;

					QueryBuilder queryBuilder = new QueryBuilder(MakeValidSearchString(str_searchFor), str_extra_query_data_as_xml_string, m_query_configuration, str_languageMetaKey, str_languageToSearchIn, str_otherLanguages, LanguageDataHelper.SelectAnalyzer(str_languageToSearchIn, str_wanted_analyzer), ListOfFieldsUsableForPhraseSearches);
					Query query = queryBuilder.GetQuery();
					if (query == null)
					{
						if (!string.IsNullOrEmpty(queryBuilder.LastError))
						{
							LastErrorMessage = "Error while building query from query string '" + str_searchFor + "': " + queryBuilder.LastError;
						}
						else
						{
							LastErrorMessage = "Error while building query from query string '" + str_searchFor + "'.";
						}
						throw new System.Exception(LastErrorMessage);
					}

					//1st time, i_max_chars = 10:
					//-search with lucene for MAX_NUMBER_OF_SUGGESTIONS*10
					//2nd time, i_max_chars = 100:
					//-search with lucene for MAX_NUMBER_OF_SUGGESTIONS*100
					//stop if found the right amount of suggestions or lucene found no more documents than before

					int i_max_chars = 10;
					SimpleHTMLFormatter simpleHTMLFormatter = new SimpleHTMLFormatter();
					Highlighter highlighter = new Highlighter(simpleHTMLFormatter, new QueryScorer(query));
					int i_prevSearchResultsByLucene = 0;
					// With MAX_NUMBER_OF_SUGGESTIONS at 10 the rounds fetch 100 and then 1000
					// documents; i_max_chars reaches 1000 after two rounds, so there is no third
					// round.
					while (i_max_chars < 1000)
					{
						int i_maxTopDocsByLucene = MAX_NUMBER_OF_SUGGESTIONS * i_max_chars;
						int i_actualResultsByLucene = InternalFindSuggestions(i_maxTopDocsByLucene, indexSearcher, query, str_languageToSearchIn, str_wanted_analyzer, ref list_ret, sst, str_searchFor, highlighter);

						if (list_ret.Count >= MAX_NUMBER_OF_SUGGESTIONS ||
							i_actualResultsByLucene == i_prevSearchResultsByLucene)
						{
							break;
						}

						i_prevSearchResultsByLucene = i_actualResultsByLucene;
						i_max_chars *= 10;
					}
				}
			}
			catch (System.Exception e)
			{
				LastErrorMessage = "Exception: " + e.Message;
			}
		}
		/// <summary>
		/// Gathers raw suggestions for the input and then, if requested, prefixes them with the
		/// input words before the last one. On errors the list is empty or partial, and
		/// LastErrorMessage holds the cause.
		/// </summary>
		public List<string> GetSuggestions(string str_input, string str_index_path, string str_languageToSearchIn, string str_languageMetaKey, string str_otherLanguages, string str_extra_query_data_as_xml_string, string str_file_with_query_configuration, string str_prefix, string str_postfix, string str_wanted_analyzer, string str_operator_for_combining_terms, bool b_suggestionsShouldContainCompleteUserInput)
		{
			List<string> list_ret = new List<string>();
			BuildSearchTermsAndFindSuggestions(str_index_path, str_input, str_prefix, str_postfix, str_operator_for_combining_terms, str_file_with_query_configuration, ref list_ret, str_extra_query_data_as_xml_string, str_languageMetaKey, str_languageToSearchIn, str_otherLanguages, str_wanted_analyzer);
			list_ret = BuildSuggestionsReturnList(list_ret, str_input, b_suggestionsShouldContainCompleteUserInput);

			return list_ret;
		}

		/// <summary>
		/// Cleans user input so the query parser accepts it. Examples: "haus AND" becomes "haus",
		/// "(garten" becomes "garten", "~haus" becomes "haus~", and "a/b" becomes "a\/b" so the
		/// slash is not read as a regular-expression delimiter.
		/// </summary>
		private string MakeValidSearchString(string str_search_for)
		{
			string str_ret = str_search_for.Trim();
			//the next lines will kick out a lot of special chars at the end of the search string
			//Otherwise Lucene will throw an exception if the user tries to use such chars.
			str_ret = str_ret.TrimEnd(':', '\\', '+', '-', '/', '!', '~', '^', '&', '|', '[', '(', '{');
			str_ret = str_ret.TrimEnd('&', '|');
			str_ret = str_ret.Replace("()", "");
			str_ret = str_ret.Replace("( )", "");

			str_ret = str_ret.Replace("/", "\\/");
			// A leading tilde is moved behind the first word as a fuzzy marker: "~haus garten"
			// becomes "haus~" followed by a space and the rest of the input.
			if (str_ret.StartsWith("~"))
			{
				string tempStr = str_ret.Substring(1);
				int i_indexOfSpace = tempStr.IndexOf(" ");
				if (i_indexOfSpace == -1)
				{
					tempStr += "~";
				}
				else
				{
					tempStr = str_ret.Substring(1, i_indexOfSpace);
					tempStr += "~ ";
					tempStr += str_ret.Substring(i_indexOfSpace + 1);
				}
				str_ret = tempStr;
			}
			if (str_ret.Contains('(') &&
				!str_ret.Contains(')'))
			{
				str_ret = str_ret.Replace("(", "");
			}
			if (str_ret.Contains(')') &&
				!str_ret.Contains('('))
			{
				str_ret = str_ret.Replace(")", "");
			}
			// A lone operator is lowercased so it is parsed as a word; this runs before the checks
			// below, so such input is not cut down to an empty string.
			if (str_ret == "AND")
			{
				str_ret = "and";
			}
			if (str_ret == "OR")
			{
				str_ret = "or";
			}
			//(Lucene error: Encountered '<EOF>' at line 1, column 15. was expecting one of: "(" "{" "{!" "~" "*" "\\" ... "+" "-" "!" "NOT" <STRING> <PREFIXTERM> <WILDTERM> <QUOTED> <FUZZY> <TERM> "^" <NUMBER> "[" "<" "*"
			if (str_ret.Contains("AND"))
			{
				// Only the first "AND" is checked: at the start it is cut off when a space follows,
				// and at the very end too. The test is on raw text, so a word such as "BRAND"
				// ending the input also loses "AND".
				int index = str_ret.IndexOf("AND");
				if (index == 0 && str_ret.Length > 3 && char.IsWhiteSpace(str_ret[3]))
				{
					str_ret = str_ret.Substring(3).Trim();
					index = str_ret.IndexOf("AND");
				}
				if (index != -1 && index == str_ret.Length - 3)
				{
					str_ret = str_ret.Substring(0, index).Trim();
				}
			}
			// Same trimming for the two-letter operator: "OR haus" and "haus OR" both become
			// "haus".
			if (str_ret.Contains("OR"))
			{
				int index = str_ret.IndexOf("OR");
				if (index == 0 && str_ret.Length > 2 && char.IsWhiteSpace(str_ret[2]))
				{
					str_ret = str_ret.Substring(2).Trim();
					index = str_ret.IndexOf("OR");
				}
				if (index != -1 && index == str_ret.Length - 2)
				{
					str_ret = str_ret.Substring(0, index).Trim();
				}
			}
			return str_ret;
		}


		/// <summary>
		/// Appends the old and new facet query with their hit counts to a fixed log file, creating
		/// the file first if it is absent.
		/// </summary>
		void DebugWriteToFile(SearchData searchData, Query new_query, string str_metaKey, string str_metaValue, bool b_add_this_facet, int i_new_totalHits)
		{
			string path = @"c:\cobrili\logs\text_change_in_number_of_results.txt";
			if (!File.Exists(path))
			{
				File.WriteAllText(path, "DebugWriteToFile");
			}
			using (StreamWriter writer = File.AppendText(path))
			{
				writer.WriteLine("------------------");
				if(b_add_this_facet)
					writer.WriteLine("Add '" + str_metaKey + "':'" + str_metaValue + " -->");
				else
					writer.WriteLine("Remove '" + str_metaKey + "':'" + str_metaValue + " -->");
				writer.WriteLine("Query old: " + searchData.Query.toString() + " --> " + searchData.TotalHits.ToString() + " hits");
				writer.WriteLine("Query new: " + new_query.toString() + " --> " + i_new_totalHits.ToString() + " hits");
				writer.WriteLine("------------------");
			}
		}

		/// <summary>
		/// Returns the text between the first &lt;B&gt; and the first &lt;/B&gt;, the default tags
		/// of SimpleHTMLFormatter: "im &lt;B&gt;Lehrstuhl&lt;/B&gt; für" gives "Lehrstuhl". Without
		/// such a pair in that order it returns the literal "ERROR".
		/// </summary>
		string ExtractTermFromHighlightedText(string str_fragment)
		{
			string str_startTag = "<B>";
			int i_startTag_len = str_startTag.Length;
			string str_endTag = "</B>";
			int i_endTag_len = str_endTag.Length;

			int i_startIndex = str_fragment.IndexOf(str_startTag);
			int i_endIndex = str_fragment.IndexOf(str_endTag);

			if (i_endIndex != -1 && i_startIndex != -1)
			{
				if (i_startIndex < i_endIndex && i_startIndex != i_endIndex)
					return str_fragment.Substring(i_startIndex + i_startTag_len, i_endIndex - (i_startIndex + i_startTag_len));
			}
			return "ERROR";
		}
		/// <summary>
		/// Reads the content length from a TOPIC_CONTENT[n] marker, so "...TOPIC_CONTENT[300]..."
		/// sets 300. A missing marker, a missing bracket or a non-integer value leaves the current
		/// length.
		/// </summary>
		void AnalyzeSearchResultTemplate(string str_searchResultTemplate)
		{
			int i_topicContentStart = str_searchResultTemplate.IndexOf(VARIABLE_TOPIC_CONTENT_START, System.StringComparison.InvariantCultureIgnoreCase);
			if (i_topicContentStart != -1)
			{
				int i_topicContentEnd = str_searchResultTemplate.IndexOf(VARIABLE_TOPIC_CONTENT_END, i_topicContentStart);
				if (i_topicContentEnd != -1)
				{
					string str_maxNumberChars = str_searchResultTemplate.Substring(i_topicContentStart + VARIABLE_TOPIC_CONTENT_START.Length, i_topicContentEnd - (i_topicContentStart + VARIABLE_TOPIC_CONTENT_START.Length));
					int i_maxNumberChars = -1;
					if (int.TryParse(str_maxNumberChars, out i_maxNumberChars))
					{
						this.MAX_NUMBER_OF_CHARACTERS_FOR_TOPIC_CONTENT = i_maxNumberChars;
					}
				}
			}
		}

		/// <summary>
		/// Lists every indexed term of the field str_facetName, decoded as UTF-8, in the order the
		/// term dictionary yields them, and opens the shared reader if needed. Exceptions are not
		/// caught here, unlike in the other public methods.
		/// </summary>
		public List<string> GetFacetValues(string str_facetName, string str_index_path)
		{
			List<string> list_ret = new List<string>();
			InitIndexReader(str_index_path);

			LuceneDictionary luceneDictionary = new LuceneDictionary(m_indexReader, str_facetName);
			BytesRefIterator brI = luceneDictionary.GetEntryIterator();
			BytesRef br = null;
			while ((br = brI.Next()) != null)
			{
				list_ret.Add(br.Utf8ToString());
			}

			return list_ret;
		}
		/// <summary>
		/// Creates out of the complete user input several texts for which suggestions should be searched for.
		/// 
		///-user typed 'lehrstuhl fu' and prefix = '' and postfix = '*'
		///-result(s) should be:  1. "lehrstuhl fu*"
		///
		///-user typed '"lehrstuhl fu"'
		///-result(s) should be:  1. '+"lehrstuhl fu"'
		///
		///-user typed 'lernvide' and prefix = '*' and postfix = ''
		///   result(s) should be: 1. '*lernvide'
		///-if operator_for_combining_terms.Count() > 0:
		///   result(s) should be: 2. 'Lernvorraussetzung OR Lernvid...'
		///else 
		///   result(s) should be: 2. 'Lernvorraussetzung', 3. 'Lernvid...' 
		///
		///-user typed 'kern mate' and prefix = '' and postfix = '*'
		///   result(s) should be: 1. 'kern mate*'
		///   result(s) should be: 2. 'kernmate'
		///if operator_for_combining_terms.Count() > 0:
		///   result(s) should be: 3. 'kernmate OR kern OR mate'
		///else
		///   result(s) should be  3. 'kern', 4. 'mate'
		///
		/// </summary>
		/// <param name="str_input">user input, can contain one or many terms, can have any user syntax (if user uses mutliple terms with explicit AND or OR, then this syntax is kept</param>
		/// <param name="str_prefix">prefix for the last term (because the last term is the only which is 'incomplete')</param>
		/// <param name="str_postfix">postfix for the last term (because the last term is the only which is 'incomplete')</param>
		/// <param name="str_operator_for_combining_terms">just ignore it</param>
		/// <param name="list_searchTerms">the results which should be used for lucene search as query</param>
		private void CreateSuggestionSearchTerms(string str_input, string str_prefix, string str_postfix, string str_operator_for_combining_terms, List<SuggestSearchTerm> list_searchTerms)
		{
			// The prefix and postfix are applied to the last word unless the input ends in a space
			// or a quote. An empty input makes the index -1 and throws, and
			// BuildSearchTermsAndFindSuggestions catches it.
			bool b_hasUserTypedTheLastTermCompletely = true;
			if (str_input[str_input.Length - 1] == ' ' ||
				str_input[str_input.Length - 1] == '\"')
				b_hasUserTypedTheLastTermCompletely = false;

			// Splitting on single spaces keeps empty entries, so "kern " gives two words, the
			// second one empty.
			List<string> list_terms = str_input.Split(' ').ToList();
			if (list_terms.Count == 1)
			{
				string term = list_terms.Last();
				if (b_hasUserTypedTheLastTermCompletely)
				{
					term = str_prefix + term + str_postfix;
				}
				list_searchTerms.Add(new SuggestSearchTerm(term, false));
			}
			else if (list_terms.Count > 1)
			{
				//check if user used explicit AND or OR operator, if not then combine multiple words explicit by hand with the given operator
				if (string.IsNullOrEmpty(str_operator_for_combining_terms))
				{
					//"medi sch*"
					string str_lastWord = list_terms.Last();
					if (b_hasUserTypedTheLastTermCompletely)
					{
						str_lastWord = str_prefix + str_lastWord + str_postfix;
					}
					list_searchTerms.Add(new SuggestSearchTerm(str_lastWord, false));

					//make out of multiple terms one term in quotes => EXACT match
					string str_concatenatedTerms = "";
					foreach (string str_term in list_terms)
					{
						//'ABC DEF' should become '"ABC DEF"', so 1st time '"', 2nd time ' ', 3rd time '"'
						if (string.IsNullOrEmpty(str_concatenatedTerms))
						{
							str_concatenatedTerms = "\"";
						}
						else
						{
							str_concatenatedTerms += " ";
						}
						str_concatenatedTerms += str_term;
					}
					str_concatenatedTerms += "\"";
					list_searchTerms.Add(new SuggestSearchTerm(str_concatenatedTerms, true));
				}
				else
				{
					// With an operator, the words are joined by it and the last word gets the
					// prefix and postfix: 'kern mate' with 'OR' and postfix '*' gives 'kern OR
					// mate*'. Input that contains a quote adds no text at all on this path.
					if (!str_input.Contains("\""))
					{
						string str_synthesizedText = "";

						int i_indexOfSpace = 0;
						int i_oldIndexOfSpace = 0;
						i_indexOfSpace = str_input.IndexOf(' ');
						while (i_indexOfSpace != -1)
						{
							str_synthesizedText += str_input.Substring(i_oldIndexOfSpace, i_indexOfSpace - i_oldIndexOfSpace);
							str_synthesizedText += " " + str_operator_for_combining_terms + " ";
							i_oldIndexOfSpace = i_indexOfSpace + 1;
							i_indexOfSpace = str_input.IndexOf(' ', i_oldIndexOfSpace);
						}

						if (i_oldIndexOfSpace < str_input.Length)
						{
							if (str_input[str_input.Length - 1] != ' ')
							{
								string str_lastWord = str_input.Substring(i_oldIndexOfSpace);
								if (b_hasUserTypedTheLastTermCompletely)
								{
									str_synthesizedText += str_prefix + str_lastWord + str_postfix;
								}
								else
								{
									str_synthesizedText += str_lastWord;
								}
							}
						}

						list_searchTerms.Add(new SuggestSearchTerm(str_synthesizedText, false));
					}
				}
			}
		}

		/// <summary>
		/// For multi-word input with the flag set, each suggestion is prefixed with all words but
		/// the last: 'lernziel leh' and 'lehrstuhl' give 'lernziel lehrstuhl'. Suggestions equal to
		/// one of those words, ignoring case, are dropped. If nothing was added, the found list
		/// itself is returned unchanged.
		/// </summary>
		List<string> BuildSuggestionsReturnList(List<string> list_found_suggestions, string str_user_input, bool b_suggestionsShouldContainCompleteUserInput)
		{
			List<string> list_ret = new List<string>();
			bool b_isSearchStarted = false;
			//remove last term and combine suggestion with the remaining user input
			//Example user input: 'lern' -> '*lern' -> 'lernziel' & 'lernvoraussetz' -> 
			//user input: 'lernziel lern' -> '          lern' ' lernziel lernVORAUSSETZ
			//so the last term is removed from the user input and used for the please_wait_text, then combined with first term of the user input (usually just a single word 'lernziel')
			List<string> list_userInput = str_user_input.Split(' ').ToList();
			if (list_userInput.Count > 1)
			{
				list_userInput.RemoveAt(list_userInput.Count - 1);

				if (b_suggestionsShouldContainCompleteUserInput)
				{
					string str_user_input_without_last_element = "";
					foreach (string str in list_userInput)
					{
						str_user_input_without_last_element += str + " ";
					}

					foreach (string str in list_found_suggestions)
					{
						//if userinput = "lernziel" instead of "lernziel leh"
						if (!list_userInput.Contains(str, StringComparer.InvariantCultureIgnoreCase))
						{
							list_ret.Add(str_user_input_without_last_element + str);
							b_isSearchStarted = true;
						}
					}
				}
			}
			if (!b_isSearchStarted)
			{
				list_ret = list_found_suggestions;
			}

			return list_ret;
		}
	}
}
