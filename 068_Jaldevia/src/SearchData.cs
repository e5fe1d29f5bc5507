/*
 * Groups the state of one search as settable properties with no logic of its own: the searcher,
 * the hits and their counts, the query and the QueryBuilder that produced it, the index path, the
 * search type and options.
 */
using FlexLucene.Search;

namespace Jaldevia
{
    internal class SearchData
    {
        public enum SearchTypes
        {
            NormalSearch,
            EmptySearch
        }

        public IndexSearcher       Searcher        { get; set; }
        public ScoreDoc[]          Hits            { get; set; }
        public int                 TotalHits       { get; set; }
        public int                 MaxHits         { get; set; }
        public Query               Query           { get; set; }
        public string              IndexPath       { get; set; }
        public QueryBuilder        QueryBuilder    { get; set; }
        public SearchTypes         SearchType      { get; set; }
        public string              WantedAnalyzer  { get; set; }
        public bool                MatchSimilarWords{ get;set;  }
    }
}
