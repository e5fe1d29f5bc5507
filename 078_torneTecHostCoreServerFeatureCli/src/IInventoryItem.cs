using System.Collections.Generic;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// It represents a node in the inventory item tree structure.
    /// For a snapshot of an inventory, the items are read-only.
    /// </summary>
    public interface IInventoryItem
    {
        /// <summary>
        /// Full address of an item.
        /// </summary>
        InventoryAddress Address { get; }

        /// <summary>
        /// Note: Legacy.
        /// </summary>
        /// <remarks>Not supported by VEOS.</remarks>
        string Description { get; }

        /// <summary>
        /// It contains the inventory parameters of an inventory item.
        /// </summary>
        ICollection<IInventoryParameter> Parameters { get; }
        
        /// <summary>
        /// The next item in the collection hierarchy.
        /// </summary>
        IInventoryItem Parent { get; }
        
        /// <summary>
        /// The root item of an inventory.
        /// </summary>
        IInventoryItem RootItem { get; }
        
        /// <summary>
        /// It contains the sub items for the current item.
        /// </summary>
        ICollection<IInventoryItem> SubItems { get; }

        /// <summary>
        /// It returns sub item referred to by "RelativeAddress".
        /// </summary>
        /// <param name="relativeAddress">Inventory address that is relative to the item.</param>
        /// <returns></returns>
        IInventoryItem GetItem(InventoryAddress relativeAddress);

        /// <summary>
        /// It returns sub inventory parameter referred to by RelativeAddress.
        /// </summary>
        /// <param name="relativeAddress">Inventory address that is relative to the item.</param>
        /// <returns></returns>
        IInventoryParameter GetParameter(InventoryAddress relativeAddress);

        /// <summary>
        /// It returns parameter value referred to by RelativeAddress.
        /// </summary>
        /// <param name="relativeAddress">Inventory address that is relative to the item.</param>
        /// <returns></returns>
        object GetValue(InventoryAddress relativeAddress);
    }
}
