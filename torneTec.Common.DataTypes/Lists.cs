using System.Collections;

namespace torneTec.Common.DataTypes
{
    /// <summary>A list of strings handed between components (recent experiments, root folders, names).</summary>
    public interface IStrings : IEnumerable
    {
        int Count { get; }
        string Item(int index);
        int Find(string value);
    }

    /// <summary>A list of numbers handed between components (command ids, item types).</summary>
    public interface ILongs : IEnumerable
    {
        int Count { get; }
        int Item(int index);
        int Find(int value);
    }
}
