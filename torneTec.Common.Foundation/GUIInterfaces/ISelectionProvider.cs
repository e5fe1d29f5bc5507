using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.GUIInterfaces
{
    /// <summary>A view that offers its current selection.</summary>
    public interface ISelectionProvider<T>
    {
        IReadSet<T> SelectionReadSet { get; }

        IChangeSet<T> SelectionChangeSet { get; }
    }
}
