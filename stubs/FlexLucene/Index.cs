// Stand-in for FlexLucene.Index, .Store, .Document and .Util of the IKVM-converted Lucene:
// opening an index on disk and reading its segments, fields and stored documents, handed on to
// Lucene.Net 4.8.
using System.Linq;

namespace FlexLucene.Store
{
	public class FSDirectory
	{
		internal Lucene.Net.Store.FSDirectory Inner { get; private set; }

		private FSDirectory(Lucene.Net.Store.FSDirectory inner)
		{
			Inner = inner;
		}

		public static FSDirectory Open(java.nio.file.Path path)
		{
			return new FSDirectory(Lucene.Net.Store.FSDirectory.Open(path.Value));
		}
	}
}

namespace FlexLucene.Index
{
	public class DirectoryReader
	{
		internal Lucene.Net.Index.DirectoryReader Inner { get; private set; }

		private DirectoryReader(Lucene.Net.Index.DirectoryReader inner)
		{
			Inner = inner;
		}

		public static DirectoryReader Open(FlexLucene.Store.FSDirectory directory)
		{
			return new DirectoryReader(Lucene.Net.Index.DirectoryReader.Open(directory.Inner));
		}

		/// <summary>One LeafReaderContext per segment.</summary>
		public java.util.List Leaves()
		{
			// Each call builds new context wrappers that carry only the segment reader, without
			// the ord and docBase fields of Lucene's LeafReaderContext, and the list offers only
			// size and get.
			return new java.util.ListOf<LeafReaderContext>(Inner.Leaves.Select(l => new LeafReaderContext(l.AtomicReader)).ToList());
		}

		public void Close()
		{
			Inner.Dispose();
		}
	}

	public class LeafReaderContext
	{
		private readonly Lucene.Net.Index.AtomicReader m_reader;

		internal LeafReaderContext(Lucene.Net.Index.AtomicReader reader)
		{
			m_reader = reader;
		}

		/// <summary>
		/// Every call returns a new wrapper, so two calls give objects that differ by reference,
		/// unlike Lucene, whose reader() returns the same LeafReader each time.
		/// </summary>
		public LeafReader Reader()
		{
			return new LeafReader(m_reader);
		}
	}

	public class LeafReader
	{
		private readonly Lucene.Net.Index.AtomicReader m_reader;

		internal LeafReader(Lucene.Net.Index.AtomicReader reader)
		{
			m_reader = reader;
		}

		public FieldInfos GetFieldInfos()
		{
			return new FieldInfos(m_reader.FieldInfos);
		}
	}

	public class FieldInfos
	{
		private readonly Lucene.Net.Index.FieldInfos m_infos;

		internal FieldInfos(Lucene.Net.Index.FieldInfos infos)
		{
			m_infos = infos;
		}

		public int Size()
		{
			return m_infos.Count;
		}

		/// <summary>The field with this field number, or null if the segment has none.</summary>
		public FieldInfo FieldInfo(int i_fieldNumber)
		{
			Lucene.Net.Index.FieldInfo info = m_infos.FieldInfo(i_fieldNumber);
			return info == null ? null : new FieldInfo(info);
		}
	}

	public class FieldInfo
	{
		private readonly Lucene.Net.Index.FieldInfo m_info;

		internal FieldInfo(Lucene.Net.Index.FieldInfo info)
		{
			m_info = info;
		}

		public string Name
		{
			get { return m_info.Name; }
		}

		public IndexOptions GetIndexOptions()
		{
			return IndexOptions.From(m_info.IndexOptions);
		}
	}

	/// <summary>The Java enum of what an indexed field holds, in Lucene's order.</summary>
	public sealed class IndexOptions : java.lang.Enum
	{
		public static readonly IndexOptions NONE = new IndexOptions(0);
		public static readonly IndexOptions DOCS = new IndexOptions(1);
		public static readonly IndexOptions DOCS_AND_FREQS = new IndexOptions(2);
		public static readonly IndexOptions DOCS_AND_FREQS_AND_POSITIONS = new IndexOptions(3);
		public static readonly IndexOptions DOCS_AND_FREQS_AND_POSITIONS_AND_OFFSETS = new IndexOptions(4);

		private IndexOptions(int ordinal) : base(ordinal)
		{
		}

		internal static IndexOptions From(Lucene.Net.Index.IndexOptions options)
		{
			// Lucene.Net declares the same five values in the same order.
			return new[] { NONE, DOCS, DOCS_AND_FREQS, DOCS_AND_FREQS_AND_POSITIONS, DOCS_AND_FREQS_AND_POSITIONS_AND_OFFSETS }[(int)options];
		}
	}

	public class Term
	{
		internal Lucene.Net.Index.Term Inner { get; private set; }

		public Term(string str_field, string str_text)
		{
			Inner = new Lucene.Net.Index.Term(str_field, str_text);
		}
	}
}

namespace FlexLucene.Document
{
	public class Document
	{
		private readonly Lucene.Net.Documents.Document m_doc;

		internal Document(Lucene.Net.Documents.Document doc)
		{
			m_doc = doc;
		}

		/// <summary>The stored field of this name, or null.</summary>
		public Field GetField(string str_name)
		{
			Lucene.Net.Index.IIndexableField field = m_doc.GetField(str_name);
			return field == null ? null : new Field(field);
		}

		public string Get(string str_name)
		{
			return m_doc.Get(str_name);
		}
	}

	public class Field
	{
		private readonly Lucene.Net.Index.IIndexableField m_field;

		internal Field(Lucene.Net.Index.IIndexableField field)
		{
			m_field = field;
		}

		public string StringValue()
		{
			return m_field.GetStringValue();
		}
	}
}

namespace FlexLucene.Util
{
	public class BytesRef
	{
		private readonly Lucene.Net.Util.BytesRef m_bytes;

		internal BytesRef(Lucene.Net.Util.BytesRef bytes)
		{
			m_bytes = bytes;
		}

		public string Utf8ToString()
		{
			return m_bytes.Utf8ToString();
		}
	}

	public abstract class BytesRefIterator
	{
		/// <summary>The next value, or null at the end.</summary>
		public abstract BytesRef Next();
	}
}
