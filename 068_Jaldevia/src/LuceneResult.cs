using System.Collections.Generic;

namespace Jaldevia
{
	/// <summary>
	/// One hit of a search page: topic number, score, the (cut) topic content and which query
	/// terms the topic holds.
	/// </summary>
	internal class LuceneResult
	{
		public double TopicID { get; set; }
		public float Score { get; set; }
		public string Content { get; set; }
		public string Explain { get; set; }
		public List<string> MatchingTerms { get; set; }
		public List<string> NotMatchingTerms { get; set; }
	}
}
