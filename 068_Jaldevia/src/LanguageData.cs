using FlexLucene.Analysis;
using FlexLucene.Analysis.Core;
using FlexLucene.Analysis.De;
using FlexLucene.Analysis.Standard;
using FlexLucene.Analysis.Util;
using System;
using System.IO;

namespace Jaldevia
{
	/// <summary>
	/// Chooses the analyzer for the search language. Stop lists are files in the stop-list folder
	/// named after the language without its region, one word a line: "de.txt" for "de-DE".
	/// </summary>
	internal class LanguageData
	{
		private string mstr_directory_with_stoplists;

		public LanguageData(string str_directory_with_stoplists)
		{
			mstr_directory_with_stoplists = str_directory_with_stoplists;
		}

		/// <summary>
		/// "SimpleAnalyzer" and "GermanAnalyzer" are taken when asked for; otherwise German
		/// languages get the GermanAnalyzer and all others the StandardAnalyzer.
		/// </summary>
		public Analyzer SelectAnalyzer(string str_language, string str_wanted_analyzer)
		{
			if (str_wanted_analyzer == "SimpleAnalyzer")
			{
				return new SimpleAnalyzer();
			}
			string str_lang = (str_language ?? "").Split('-', '_')[0].ToLowerInvariant();
			CharArraySet stopList = ReadStopList(str_lang);
			if (str_wanted_analyzer == "GermanAnalyzer" || (string.IsNullOrEmpty(str_wanted_analyzer) && str_lang == "de"))
			{
				return new GermanAnalyzer(stopList);
			}
			return new StandardAnalyzer(stopList);
		}

		private CharArraySet ReadStopList(string str_lang)
		{
			CharArraySet stopList = new CharArraySet(16, true);
			if (!string.IsNullOrEmpty(mstr_directory_with_stoplists) && str_lang.Length > 0)
			{
				string str_file = Path.Combine(mstr_directory_with_stoplists, str_lang + ".txt");
				if (File.Exists(str_file))
				{
					foreach (string str_line in File.ReadAllLines(str_file))
					{
						if (str_line.Trim().Length > 0)
							stopList.Add(str_line.Trim());
					}
				}
			}
			return stopList;
		}
	}
}
