/*
 * Turns a search text and selected facet values into a FlexLucene query. The constructor reads the
 * optional facet XML into a QueryExtraData. CreateQuery then joins three kinds of required
 * clauses: the search text spread over the default fields and the configured meta fields (built by
 * AddContentQuery), the facet selections, and a language filter. GetQueryWithNewFacet repeats that
 * build with one facet value added or removed. The two GetSimpleQuery methods parse the text on
 * the content field alone. CreateQuery rewrites the stored text for a German analyzer, so every
 * later call sees the folded text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FlexLucene.Search;
using FlexLucene.Analysis;
using FlexLucene.Queryparser.Classic;
using FlexLucene.Index;
using FlexLucene.Analysis.De;

namespace Jaldevia
{
    /// <summary>
    /// Each instance serves one search text and configuration. The main query is built once in the
    /// constructor and read back through GetQuery.
    /// </summary>
    internal class QueryBuilder
    {
        /// <summary>
        /// Holds the search text as passed in. CreateQuery overwrites it with umlauts and ß folded
        /// when the analyzer is a GermanAnalyzer.
        /// </summary>
        private string                  mstr_search_for                             { get; set; }
        private string                  mstr_extra_query_data_as_xml_string         { get; set; }
        
        private string                  mstr_file_with_query_configuration          { get; set; }

        private string                  mstr_languageMetaKey                        { get; set; }
        private string                  mstr_languageToSearchIn                     { get; set; }
        private string                  mstr_otherLanguages                         { get; set; }

        private Analyzer                m_analyzer                                  { get; set; }
        private Query                   m_query                                     { get; set; }
        private QueryExtraData          m_extraData                                 { get; set; }
        
        /// <summary>
        /// Lists the meta fields that may receive quoted phrases. For a part containing a quote,
        /// AddContentQuery skips every other fulltext meta field. The caller's list object itself
        /// is stored, so later changes the caller makes to it are seen here.
        /// </summary>
        List<string>                    ListOfFieldsUsableForPhraseSearches         = new List<string>();

        private QueryConfiguration      m_config                                    { get; set; }


        /// <summary>
        /// Stays empty after a successful construction. It holds the exception message when reading
        /// the extra XML or building the query threw, and GetQuery then returns null.
        /// </summary>
        public string                   LastError                                   { get; private set; }



        /// <summary>
        /// Stores the inputs, then reads the facet XML and builds the main query inside one try
        /// block. Any exception there ends construction with LastError set instead of propagating
        /// to the caller.
        /// </summary>
        public QueryBuilder(string str_search_for, 
                            string str_extra_query_data_as_xml_string,
                            QueryConfiguration query_configuration, 
                            string str_languageMetaKey, 
                            string str_languageToSearchIn, 
                            string str_otherLanguages,
                            Analyzer analyzer,
                            List<string> listOfFieldsUsableForPhraseSearches)
        {
            ListOfFieldsUsableForPhraseSearches                 = listOfFieldsUsableForPhraseSearches;

            LastError                                           = "";
            mstr_search_for                                     = str_search_for;
            mstr_extra_query_data_as_xml_string                 = str_extra_query_data_as_xml_string;
            m_config                                            = query_configuration;
            mstr_languageMetaKey                                = str_languageMetaKey;
            mstr_languageToSearchIn                             = str_languageToSearchIn;
            mstr_otherLanguages                                 = str_otherLanguages;

            m_analyzer                                          = analyzer;

            m_extraData                                         = null;
            try
            {
                m_extraData                                     = new QueryExtraData();
                // A null or empty XML string leaves both facet maps empty, so the query gets no
                // facet clauses.
                if (!string.IsNullOrEmpty(mstr_extra_query_data_as_xml_string)) m_extraData.ReadFromString(mstr_extra_query_data_as_xml_string);

                m_query = CreateQuery(m_extraData);
            }
            catch (Exception exc)
            {
                // m_query keeps its default null here, and m_extraData keeps whatever had been
                // read before the failure.
                LastError = exc.Message;
            }
            
        }

        /// <summary>
        /// Returns null when construction failed or no configuration was given, because CreateQuery
        /// returns null without a configuration.
        /// </summary>
        public Query GetQuery()
        {
            return m_query;
        }
        /// <summary>
        /// Kann gebraucht werden, um mittels Highlighter etwa die mit Wildcards oder Tiden versehenen Suchbegriffe zu identifizieren
        /// </summary>
        public Query GetSimpleQueryForQueryAnalysisWithoutWildcardEntries()
        {
            // Parses on the content field only. Leading wildcards need not be allowed here,
            // because all wildcard characters are removed first.
            QueryParser parser = new QueryParser(Indexer.INDEX_FIELD_CONTENT, m_analyzer);

            string str_search_for_query = mstr_search_for;
            // Example: 'haus* mau~' becomes 'haus mau', so a highlighter sees the plain words
            // instead of expanded terms.
            str_search_for_query        = str_search_for_query.Replace("*", "").Replace("~", "").Replace("?", "");
            if (!string.IsNullOrEmpty(str_search_for_query))
            {
                return parser.Parse(str_search_for_query);
            }
            // Text that was empty, or consisted only of '*', '~' and '?', matches all documents
            // instead of being parsed.
            return new MatchAllDocsQuery();

            
        }

        /// <summary>
        /// The search text as a content query with its wildcard and fuzzy parts kept, so that it
        /// can be expanded against the index. Words with '*' or '?' go without these markers into
        /// wildcardList ("haus*" gives "haus"), words with '~' without it into list_similar_terms.
        /// </summary>
        public Query GetSimpleQueryForQueryAnalysis(List<string> list_similar_terms, List<string> wildcardList)
        {
            QueryParser parser = new QueryParser(Indexer.INDEX_FIELD_CONTENT, m_analyzer);
            // Without this setting, a term such as '*haus' would make Parse throw.
            parser.SetAllowLeadingWildcard(true);

            // Splits on single spaces. The two lists are appended to and never cleared, so entries
            // a caller put in them beforehand remain.
            foreach (string a_word in mstr_search_for.Split(' '))
            {
                // Strips surrounding quotes, brackets and signs, so '+"Haus*' yields 'haus*'. A
                // word with both a wildcard and '~' goes only into wildcardList.
                string str_word = a_word.Trim('"', '(', ')', '+', '-').ToLowerInvariant();
                if (str_word.Contains("*") || str_word.Contains("?"))
                {
                    string str_wc = str_word.Replace("*", "").Replace("?", "");
                    if (str_wc.Length > 0 && !wildcardList.Contains(str_wc)) wildcardList.Add(str_wc);
                }
                else if (str_word.Contains("~"))
                {
                    // Keeps the text before the first '~', so 'Mayer~2' gives 'mayer'. A word that
                    // starts with '~' yields an empty string and is skipped.
                    string str_similar = str_word.Substring(0, str_word.IndexOf('~'));
                    if (str_similar.Length > 0 && !list_similar_terms.Contains(str_similar)) list_similar_terms.Add(str_similar);
                }
            }

            if (!string.IsNullOrEmpty(mstr_search_for))
            {
                // Parses the text unchanged, markers included. Empty text falls back to matching
                // all documents.
                return parser.Parse(mstr_search_for);
            }
            return new MatchAllDocsQuery();
        }

        /// <summary>
        /// Builds a new query as if one facet value were added to or removed from the current
        /// selection; m_extraData and m_query stay unchanged. b_is_combined_facet picks which of
        /// the two maps is rebuilt, and the other map is passed on as the same dictionary object.
        /// Returns null when there is no extra data or when CreateQuery returns null.
        /// </summary>
        public Query GetQueryWithNewFacet(string str_metaKey, string str_metaValue, bool b_add_facet, bool b_is_combined_facet)
        {
            Query q = null;

            if (m_extraData != null)
            {
                Dictionary<string, List<string>> new_Dict_MetaKey_MetaValues = new Dictionary<string, List<string>>();
                Dictionary<string, List<string>> new_Dict_Combined           = new Dictionary<string, List<string>>();

                if (b_is_combined_facet)
                {
                    new_Dict_MetaKey_MetaValues     = m_extraData.Dict_MetaKey_MetaValues;

                    // Example: a combined map of {type:[pdf]} with type=doc added gives
                    // {type:[pdf, doc]}. CreateQuery turns that into one SHOULD group for the key
                    // inside a MUST clause.
                    ModifyMetaValuesMap(ref new_Dict_Combined, m_extraData.Dict_MetaKey_MetaValues_ForCombinedFacets, str_metaKey, str_metaValue, b_add_facet);
                }
                else
                {
                    new_Dict_Combined               = m_extraData.Dict_MetaKey_MetaValues_ForCombinedFacets;

                    ModifyMetaValuesMap(ref new_Dict_MetaKey_MetaValues, m_extraData.Dict_MetaKey_MetaValues, str_metaKey, str_metaValue, b_add_facet);
                }

                QueryExtraData extraData                            = new QueryExtraData();
                extraData.Dict_MetaKey_MetaValues                   = new_Dict_MetaKey_MetaValues;
                extraData.Dict_MetaKey_MetaValues_ForCombinedFacets = new_Dict_Combined;

                // The stored search text is reused as is. It may already be umlaut-folded, and
                // folding it again changes nothing.
                q = CreateQuery(extraData);
            }

            return q;
        }
        


        /// <summary>
        /// Builds a BooleanQuery of MUST clauses: the content part, a group for ordinary facets, a
        /// group for combined facets and a language clause. The language clause is added whenever a
        /// configuration exists. The other clauses need non-empty text, configured facets and
        /// selected values. Without a configuration the result is null.
        /// </summary>
        private Query CreateQuery(QueryExtraData extraData)
        {
            Query q = null;

            BooleanQueryBuilder booleanQuerybuilder = new BooleanQueryBuilder();

            if (m_config != null)
            {
                if (extraData != null)
                {
                    if (!string.IsNullOrEmpty(mstr_search_for))
                    {
                        // Compares the exact runtime type, so a subclass of GermanAnalyzer gets no
                        // folding.
                        if (m_analyzer.GetType() == typeof(GermanAnalyzer))
                        {
                            // Example: 'Größe Übung' becomes 'Grosse ubung'. The field itself is
                            // overwritten, so the change persists for all later calls.
                            mstr_search_for = mstr_search_for.Replace("Ö", "o").Replace("Ä", "a").Replace("Ü", "u");
                            mstr_search_for = mstr_search_for.Replace("ö", "o").Replace("ä", "a").Replace("ü", "u");
                            mstr_search_for = mstr_search_for.Replace("ß", "ss");
                        }

                        AddContentQuery(ref booleanQuerybuilder, mstr_search_for);
                    }


                    //die Boost-Faktoren werden dann vergeben, wenn im QueryConfig eine metakey und wert vorhanden ist
                    if (m_config.QC_Facets.AllFacets.Count > 0)
                    {
                        // Ordinary facets work like this: the values of one key are ORed in a
                        // SHOULD group, and the groups of different keys are all MUST, so a
                        // document needs one value of every selected key. Example: {color:[red,
                        // blue], size:[L]} gives +(+(color:red color:blue) +(size:L)), with each
                        // term boosted by its facet's factor. Selected keys missing from the
                        // configuration are ignored.
                        bool b_has_entry                                                        = false;
                        BooleanQueryBuilder BooleanQuerybuilder_MustFacetsForNonCombinedFacets  = new BooleanQueryBuilder();

                        foreach (KeyValuePair<string, List<string>> a_kvp in extraData.Dict_MetaKey_MetaValues)
                        {
                            string a_key                        = a_kvp.Key;

                            if (m_config.QC_Facets.AllFacets.ContainsKey(a_key))
                            {
                                Facet a_facet                       = m_config.QC_Facets.AllFacets[a_key];

                                BooleanQueryBuilder BooleanQuerybuilder_MetaKeyValues = new BooleanQueryBuilder();
                                {
                                    foreach (string str_metaValue in a_kvp.Value)
                                    {
                                        // The value is matched as an exact, unanalyzed term, so it
                                        // must equal the indexed token.
                                        Query metaQuery     = new TermQuery(new Term(a_key, str_metaValue));
                                        BoostQuery query    = new BoostQuery(metaQuery, a_facet.BoostFactor);
                                        
                                        BooleanQuerybuilder_MetaKeyValues.Add(query, BooleanClauseOccur.SHOULD);
                                        b_has_entry         = true;
                                    }

                                    // A key with an empty value list adds no group, so it neither
                                    // restricts the results nor sets b_has_entry.
                                    if (a_kvp.Value.Count > 0)
                                    {
                                        BooleanQuerybuilder_MustFacetsForNonCombinedFacets.Add(BooleanQuerybuilder_MetaKeyValues.Build(), BooleanClauseOccur.MUST);
                                    }
                                }
                            }
                        }
                        // The group is added only when at least one value became a clause. A
                        // selection with no usable values therefore leaves the query unrestricted
                        // by facets.
                        if (b_has_entry)
                        {
                            booleanQuerybuilder.Add(BooleanQuerybuilder_MustFacetsForNonCombinedFacets.Build(), BooleanClauseOccur.MUST);
                        }




                        // Combined facets build each key's SHOULD group as above. The key groups
                        // themselves are SHOULD inside one MUST clause, so a document must match a
                        // value of at least one selected key. Example: {type:[pdf], lang:[de]}
                        // gives +((type:pdf) (lang:de)).
                        bool b_has_entryFor_kvp_forCombinedFacet            = false;
                        BooleanQueryBuilder builder_ShouldForCombinedFacet  = new BooleanQueryBuilder();

                        foreach (KeyValuePair<string, List<string>> kvp_forCombinedFacets in extraData.Dict_MetaKey_MetaValues_ForCombinedFacets)
                        {
                            string str_metaKey = kvp_forCombinedFacets.Key;

                            if (m_config.QC_Facets.AllFacets.ContainsKey(str_metaKey))
                            {
                                Facet a_facet                       = m_config.QC_Facets.AllFacets[str_metaKey];

                                BooleanQueryBuilder BooleanQuerybuilder_MetaKeyValues = new BooleanQueryBuilder();
                                {
                                    foreach (string str_metaValue in kvp_forCombinedFacets.Value)
                                    {
                                        Query metaQuery     = new TermQuery(new Term(str_metaKey, str_metaValue));
                                        BoostQuery query    = new BoostQuery(metaQuery, a_facet.BoostFactor);
                                        BooleanQuerybuilder_MetaKeyValues.Add(query, BooleanClauseOccur.SHOULD);
                                        b_has_entryFor_kvp_forCombinedFacet = true;
                                    }
                                    if (kvp_forCombinedFacets.Value.Count > 0)
                                    {
                                        builder_ShouldForCombinedFacet.Add(BooleanQuerybuilder_MetaKeyValues.Build(), BooleanClauseOccur.SHOULD);
                                    }
                                }
                            }
                        }

                        if (b_has_entryFor_kvp_forCombinedFacet)
                        {
                            booleanQuerybuilder.Add(builder_ShouldForCombinedFacet.Build(), BooleanClauseOccur.MUST);
                        }

                    }
                }

                // When SearchInAllLanguages is on and at least one other language is given,
                // documents in the main and the other languages all qualify, and their boosts rank
                // them. Otherwise only the main language matches. This clause is added even when
                // extraData is null.
                if (m_config.QC_LanguageSettings.SearchInAllLanguages && !string.IsNullOrEmpty(mstr_otherLanguages))
                {
                    BooleanQueryBuilder booleanQuerybuilderForLanguages = new BooleanQueryBuilder();

                    // Hyphens become underscores, so 'de-DE' is searched as the term 'de_DE'.
                    Query languageQueryWithBoost = new BoostQuery((new TermQuery(new Term(Indexer.INDEX_FIELD_LANGUAGE, mstr_languageToSearchIn.Replace("-", "_")))), m_config.QC_LanguageSettings.BoostFactorForMainLanguage);
                    booleanQuerybuilderForLanguages.Add(languageQueryWithBoost, BooleanClauseOccur.SHOULD);

                    // Other languages are separated by ';', so 'en-US;fr-FR' adds two clauses
                    // boosted by BoostFactorForOtherLanguages.
                    foreach (string str_otherLang in mstr_otherLanguages.Split(new char[] { ';' }))
                    {
                        Query languageQueryWithBoostOther = new BoostQuery((new TermQuery(new Term(Indexer.INDEX_FIELD_LANGUAGE, str_otherLang.Replace("-", "_")))), m_config.QC_LanguageSettings.BoostFactorForOtherLanguages);
                        booleanQuerybuilderForLanguages.Add(languageQueryWithBoostOther, BooleanClauseOccur.SHOULD);
                    }
                    booleanQuerybuilder.Add(booleanQuerybuilderForLanguages.Build(), BooleanClauseOccur.MUST);
                }
                else
                {
                    booleanQuerybuilder.Add(new TermQuery(new Term(Indexer.INDEX_FIELD_LANGUAGE, mstr_languageToSearchIn.Replace("-", "_"))), BooleanClauseOccur.MUST);
                }

                q = booleanQuerybuilder.Build();
            }
            else
            {
            }


            return q;
        }


        /// <summary>
        /// Splits the string form of a parsed query into top-level parts. Each quoted phrase, with
        /// its leading sign, stays one part. Every other space-separated word becomes its own part,
        /// with spaces and brackets trimmed from its ends.
        /// </summary>
        private List<string> CreateListWithQueryParts(string str_parsed_query)
        {
            List<string> list                       = new List<string>();

            char[] chars2Trim                       = new char[] { ' ', '(', ')' };

            // Example: a +"pink panther" -b gives ["a", "+\"pink panther\"", "-b"]. A sign directly
            // before a quote stays with its phrase.
            if (str_parsed_query.Contains("\""))
            {
                // Takes the words before the first phrase only up to the phrase's sign, so a '+'
                // or '-' in front of the quote is not also added as a word.
                int index = str_parsed_query.IndexOf('"');
                string beforeFirstQuote             = str_parsed_query.Substring(0, PhraseStartIndex(str_parsed_query, index));
                foreach (string a_word              in beforeFirstQuote.Split(' ').ToList())
                {
                    string str_clearedWord          = a_word.Trim(chars2Trim);
                    if (!string.IsNullOrEmpty(str_clearedWord)) list.Add(str_clearedWord);
                }
                // At the top of each pass, index points to an opening quote. Each pass consumes
                // one phrase and the words after it, up to the next opening quote or the end. An
                // opening quote without a closing one ends the loop, and nothing from it onward is
                // added.
                while (index != -1)
                {
                    int position_stored_index = index;
                    index = str_parsed_query.IndexOf('"', index + 1);

                    if (index != -1)
                    {
                        int phrase_start            = PhraseStartIndex(str_parsed_query, position_stored_index);
                        // The length runs from the phrase start through the closing quote, so for
                        // '+"pink panther"' the sign and both quotes are included.
                        string str                  = str_parsed_query.Substring(phrase_start, (index - phrase_start) + 1);
                        list.Add(str);

                        int position_closing_quote  = index;
                        index                       = str_parsed_query.IndexOf('"', index + 1);
                        if (index == -1)
                        {
                            string fromLastclosingQuote     = str_parsed_query.Substring(position_closing_quote + 1);
                            foreach (string a_word          in fromLastclosingQuote.Split(' ').ToList())
                            {
                                string str_clearedWord      = a_word.Trim(chars2Trim);
                                if (!string.IsNullOrEmpty(str_clearedWord)) list.Add(str_clearedWord);
                            }
                        }
                        else
                        {
                            // Takes the text strictly between the closing quote and the next
                            // phrase's start, leaving out that phrase's sign.
                            string inbetween                = str_parsed_query.Substring(position_closing_quote + 1, (PhraseStartIndex(str_parsed_query, index) - position_closing_quote) - 1);
                            foreach (string a_word          in inbetween.Split(' ').ToList())
                            {
                                string str_clearedWord      = a_word.Trim(chars2Trim);
                                if (!string.IsNullOrEmpty(str_clearedWord)) list.Add(str_clearedWord);
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }


            }
            else
            {
                
                // Without quotes, every space-separated token becomes a part.
                foreach (string a_word in str_parsed_query.Split(' ').ToList())
                {
                    string str_clearedWord          = a_word.Trim(chars2Trim);
                    if (!string.IsNullOrEmpty(str_clearedWord)) list.Add(str_clearedWord);
                }
            }
                        
            return list;
        }

        /// <summary>
        /// Returns the start of the phrase opened at quote_index, including a directly preceding '+' or '-'.
        /// </summary>
        private static int PhraseStartIndex(string str_parsed_query, int quote_index)
        {
            // Example: in 'a +"x"' the quote is at 3 and the '+' at 2, so 2 is returned. A quote
            // at index 0 returns 0.
            if (quote_index > 0 && (str_parsed_query[quote_index - 1] == '+' || str_parsed_query[quote_index - 1] == '-')) return quote_index - 1;
            return quote_index;
        }


        /// <summary>
        /// Adds the search text as one or more clauses. Each clause is a SHOULD group over the
        /// enabled default fields and the configured fulltext meta fields. Text containing ' NOT '
        /// or ' -' is first parsed and split, so each top-level part gets its own clause: parts
        /// starting with '-' become MUST_NOT and all others MUST. Other text goes in whole as one
        /// MUST clause, and the parser applies its inner operators.
        /// </summary>
        private void AddContentQuery(ref BooleanQueryBuilder booleanQuerybuilder, string str_search_for)
        {
            if (str_search_for != null)
            {
                /*
                von: https://lucene.apache.org/core/3_6_1/queryparsersyntax.html:
                Nested query example:
                title:(+return +"pink panther")

                eingeführt, um aus str_search_for die einzelnen Elemente zu zerlegen. 
                */
                List<KeyValuePair<string, BooleanClauseOccur>> listSearchParts    = new List<KeyValuePair<string, BooleanClauseOccur>>();
                
                //Hier werden die BooleanClauses ausgelagert in eine Liste aus KeyValues<String, BooleanClauseOccur>:
                if (str_search_for.Contains(" NOT ") || str_search_for.Contains(" -"))
                {
                    //Haben wir MUST_NOT drin
                    QueryParser parser                                          = new QueryParser(Indexer.INDEX_FIELD_CONTENT, m_analyzer);
                    // Parsing is done only to get the query's normalised string. Once the content
                    // field prefix is stripped, 'x NOT y' appears in the form 'x -y', with the
                    // terms as the analyzer produced them, so the sign checks below catch every
                    // exclusion.
                    parser.SetAllowLeadingWildcard(true);
                    Query seperateQuery                                         = null;
                    if (!string.IsNullOrEmpty(str_search_for)) seperateQuery    = parser.Parse(str_search_for);
                    else                                       seperateQuery    = new MatchAllDocsQuery();
                    string str_seperateQuery                                    = seperateQuery.ToString();
                    str_seperateQuery                                           = str_seperateQuery.Replace(Indexer.INDEX_FIELD_CONTENT + ":", "");
                    List<string> list_clauses                                   = CreateListWithQueryParts(str_seperateQuery);

                    foreach (string a_querypart in list_clauses)
                    {
                        if (a_querypart.StartsWith("-"))
                        {
                            listSearchParts.Add(new KeyValuePair<string, BooleanClauseOccur>(a_querypart.Substring(1), BooleanClauseOccur.MUST_NOT));
                        }
                        else if(a_querypart.StartsWith("+"))
                        {
                            listSearchParts.Add(new KeyValuePair<string, BooleanClauseOccur>(a_querypart.Substring(1), BooleanClauseOccur.MUST));
                        }
                        else
                        {
                            // Unsigned parts are also made MUST, so in this branch every plain
                            // word is required.
                            listSearchParts.Add(new KeyValuePair<string, BooleanClauseOccur>(a_querypart, BooleanClauseOccur.MUST));
                        }
                    }
                }
                else
                {
                    //es ist alles nur MUST
                    listSearchParts.Add(new KeyValuePair<string, BooleanClauseOccur>(str_search_for, BooleanClauseOccur.MUST));
                }

                foreach (KeyValuePair<string, BooleanClauseOccur> kvp in listSearchParts)
                {
                    string thePart                                              = kvp.Key;
                    BooleanClauseOccur occur                                    = kvp.Value;

                    // Builds one SHOULD group per part. A document matches the part if any enabled
                    // field matches, and the field boosts weight which field matched.
                    BooleanQueryBuilder BooleanQuerybuilder_ForContent_Breadcrumb_Title = new BooleanQueryBuilder();
                    {
                        if (m_config.QC_CobriliDefaultMetaValues.UseContentsForSearch)
                        {
                            QueryParser contentsParser                          = new QueryParser(Indexer.INDEX_FIELD_CONTENT, m_analyzer);
                            contentsParser.SetAllowLeadingWildcard(true);
                            
                            // Each field gets its own parser, so unqualified terms in the part are
                            // searched in that field.
                            Query seperateQuery                                 = contentsParser.Parse(thePart);

                            Query boostQuery                                    = new BoostQuery(seperateQuery, m_config.QC_CobriliDefaultMetaValues.BoostFactorForContents);
                            BooleanQuerybuilder_ForContent_Breadcrumb_Title.Add(boostQuery, BooleanClauseOccur.SHOULD);
                        }
                        if (m_config.QC_CobriliDefaultMetaValues.UseTitleForSearch)
                        {
                            QueryParser titleParser                             = new QueryParser(Indexer.INDEX_FIELD_TITLE, m_analyzer);
                            titleParser.SetAllowLeadingWildcard(true);

                            Query seperateQuery                                 = titleParser.Parse(thePart);

                            Query boostQuery                                    = new BoostQuery(seperateQuery, m_config.QC_CobriliDefaultMetaValues.BoostFactorForTitle);
                            BooleanQuerybuilder_ForContent_Breadcrumb_Title.Add(boostQuery, BooleanClauseOccur.SHOULD);
                        }
                        if (m_config.QC_CobriliDefaultMetaValues.UseBreadCrumbTitleForSearch)
                        {
                            QueryParser breadCrumbParser                        = new QueryParser(Indexer.INDEX_FIELD_BC_TITLE, m_analyzer);
                            breadCrumbParser.SetAllowLeadingWildcard(true);

                            Query seperateQuery                                 = breadCrumbParser.Parse(thePart);

                            Query boostQuery                                    = new BoostQuery(seperateQuery, m_config.QC_CobriliDefaultMetaValues.BoostFactorForBreadCrumbTitle);
                            BooleanQuerybuilder_ForContent_Breadcrumb_Title.Add(boostQuery, BooleanClauseOccur.SHOULD);
                        }
                    }

                    // A quote anywhere in the part marks it as a phrase part.
                    bool b_thePartHasQuotes = thePart.Contains("\"");

                    //dann die Metavalues, die im FulltextSearch verwendet werden sollen
                    if (m_config.QC_FulltextMetaValues.AllMetaValues.Count > 0)
                    {
                        BooleanQueryBuilder BooleanQuerybuilder_ForMetaValuesForFullTextSearch = new BooleanQueryBuilder();
                        foreach (KeyValuePair<string, AcMetaValue> kvp_metaValue in m_config.QC_FulltextMetaValues.AllMetaValues)
                        {
                            string str_metaKey                                  = kvp_metaValue.Value.MetaKey;
                            if (b_thePartHasQuotes)
                            {
                                //wenn im zu suchenden Wort Anführungszeichen vorhanden sind, dann so eine Suche nur für die Felder, die PhraseSearches zulassen
                                if (!ListOfFieldsUsableForPhraseSearches.Contains(str_metaKey)) continue;
                            }

                            // Uses the meta field's own name as the parser's default field, with
                            // the boost taken from the configuration.
                            QueryParser parserForMetaValues                     = new QueryParser(str_metaKey, m_analyzer);
                            parserForMetaValues.SetAllowLeadingWildcard(true);
                            Query seperateQuery                                 = parserForMetaValues.Parse(thePart);  
                            
                            Query boostQuery                                    = new BoostQuery(seperateQuery, kvp_metaValue.Value.BoostFactor);

                            BooleanQuerybuilder_ForContent_Breadcrumb_Title.Add(boostQuery, BooleanClauseOccur.SHOULD);
                        }
                    }

                    // Adds the group with the part's occur, so an excluded part removes documents
                    // that match it in any of these fields.
                    booleanQuerybuilder.Add(BooleanQuerybuilder_ForContent_Breadcrumb_Title.Build(), occur);
                }
            }
        }



        /// <summary>
        /// Fills new_Dict_MetaKey_MetaValues, which is empty on entry, with a copy of
        /// dict_MetaKey_MetaValues in which str_metaValue is added to or removed from str_metaKey.
        /// The changed key gets a fresh list, while other keys share their lists with the source
        /// map. Example: {color:[red]} with color=blue added gives {color:[red, blue]}. Removing
        /// red instead leaves color out entirely, since a key with no values is not kept.
        /// </summary>
        private void ModifyMetaValuesMap(ref Dictionary<string, List<string>> new_Dict_MetaKey_MetaValues, Dictionary<string, List<string>> dict_MetaKey_MetaValues, string str_metaKey, string str_metaValue, bool b_add_facet)
        {
            // A key not yet selected is created only when adding. This Add cannot clash with the
            // copy loop below, because that loop sees only keys already in the source map.
            if (!dict_MetaKey_MetaValues.ContainsKey(str_metaKey))                  //noch gar kein Facet zu diesem metaKey hinzugefügt wurden
            {
                if (b_add_facet)
                {
                    List<string> metaValuesForMetaKey = new List<string>();
                    metaValuesForMetaKey.Add(str_metaValue);
                    new_Dict_MetaKey_MetaValues.Add(str_metaKey, metaValuesForMetaKey);
                }
            }

            //Map kopieren
            foreach (KeyValuePair<string, List<string>> kvp in dict_MetaKey_MetaValues)
            {
                if (kvp.Key == str_metaKey)                                     //MetaKey gefunden, verändern
                {
                    List<string> metaValues = new List<string>();
                    if (kvp.Value.Count > 0)
                    {
                        foreach (string str_metaValue2 in kvp.Value) metaValues.Add(str_metaValue2);
                    }

                    if (b_add_facet)
                    {
                        // Adding a value that is already present keeps the list free of
                        // duplicates.
                        if (!metaValues.Contains(str_metaValue))
                        {
                            metaValues.Add(str_metaValue);
                        }
                        new_Dict_MetaKey_MetaValues.Add(kvp.Key, metaValues);
                    }
                    else
                    {
                        if (metaValues.Contains(str_metaValue))
                        {
                            metaValues.Remove(str_metaValue);
                            if (metaValues.Count > 0) new_Dict_MetaKey_MetaValues.Add(kvp.Key, metaValues);
                        }
                    }

                }
                else                                                            //Diese Key-Value-Paare in neuer Map übernehmen
                {
                    new_Dict_MetaKey_MetaValues.Add(kvp.Key, kvp.Value);
                }
            }
        }



        
    }
}
