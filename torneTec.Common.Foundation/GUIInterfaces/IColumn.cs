namespace torneTec.Common.Foundation.GUIInterfaces
{
    /// <summary>A column of a tree or table view over elements of type T.</summary>
    public interface IColumn<T>
    {
    }
}
