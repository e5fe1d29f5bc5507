namespace Jaldevia
{
	/// <summary>
	/// Names of the index fields the searcher reads; the documents are indexed under these names
	/// (language values with '_' in place of '-', e.g. "de_DE", and the topic number in "topicID").
	/// </summary>
	internal static class Indexer
	{
		public const string INDEX_FIELD_CONTENT = "contents";
		public const string INDEX_FIELD_TITLE = "title";
		public const string INDEX_FIELD_BC_TITLE = "breadcrumb_title";
		public const string INDEX_FIELD_LANGUAGE = "language";
	}
}
