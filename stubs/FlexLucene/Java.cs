// Stand-in for the IKVM Java runtime types (java.lang, java.util, java.nio.file) that the
// IKVM-converted Lucene (FlexLucene) hands out; only the members its callers use.
namespace java.lang
{
	/// <summary>Base of Java enums: constants compare by their declaration order.</summary>
	public abstract class Enum
	{
		private readonly int m_ordinal;

		protected Enum(int ordinal)
		{
			m_ordinal = ordinal;
		}

		public int compareTo(Enum other)
		{
			return m_ordinal - other.m_ordinal;
		}
	}
}

namespace java.util
{
	public interface List
	{
		int size();
		object get(int index);
	}

	internal class ListOf<T> : List
	{
		private readonly System.Collections.Generic.IList<T> m_items;

		public ListOf(System.Collections.Generic.IList<T> items)
		{
			m_items = items;
		}

		public int size()
		{
			return m_items.Count;
		}

		public object get(int index)
		{
			return m_items[index];
		}
	}
}

namespace java.nio.file
{
	public class Path
	{
		internal string Value { get; private set; }

		internal Path(string value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return Value;
		}
	}

	public static class Paths
	{
		public static Path get(string first, string[] more)
		{
			string str_path = first;
			foreach (string str_part in more)
			{
				str_path = System.IO.Path.Combine(str_path, str_part);
			}
			return new Path(str_path);
		}
	}
}
