using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// This interface definition describes how to access the items with the described common functionality.
    /// </summary>
    /// <remarks>
    /// To access hardware tree an instance of this interface can be accessed by a registered hardware plugin.
    /// </remarks>
    [ComVisible(true), Guid("4791AA9F-82A2-4087-930A-2A2E00710B4E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITreeItem
    {
        /// <summary>
        /// Gets the name of the item, to get the connection channel of the item the property ChannelName has to be used.
        /// </summary>
        [DispId(1)]
        string Name
        {
            // Name is not the connection channel; the comment above refers to ChannelName for
            // that.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether it is possible to convert the item into a block.
        /// </summary>
        /// <returns>True - it is possible; false - it is not possible</returns>
        [DispId(2)]
        bool IsBlockCreatable();

        /// <summary>
        /// Gets the parent item of the item extension: or null if this is the root item.
        /// </summary>
        [ComVisible(false)]
        ITreeItem Parent
        {
            // Parent is null only at the root item, which is how a walk up the tree ends.
            get;
        }

        /// <summary>
        /// Gets all direct sub items of the item.
        /// </summary>
        [DispId(3)]
        ICollection SubTreeItems
        {
            // SubTreeItems holds direct children only, so a full walk must recurse into each
            // child.
            get;
        }

        /// <summary>
        /// Gets the data which describes the current status/config of the object.
        /// </summary>
        [DispId(4)]
        IConsistentNode Properties
        {
            // Properties is the same kind of node as ISubBlock.ConfigData and describes the item.
            get;
        }

        /// <summary>
        /// Gets a list with the corresponding blocks, which already exist in the related
        /// <see cref="ICoreSystemConfigurationComponent"/> (the list is empty, if no block exits).
        /// </summary>
        [DispId(8)]
        IList ExistingBlocks
        {
            // ExistingBlocks is empty, not null, when no block exists, so callers can iterate it
            // without a null check.
            get;
        }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        [DispId(7)]
        string TreeItemType
        {
            // TreeItemType is one of the values the ITreeItemCompare comment says are considered
            // when two items are compared.
            get;
        }

        /// <summary>Gets the component of the item.</summary>
        [ComVisible(false)]
        ComponentType Component
        {
            // Component and State are hidden from COM, so COM clients cannot read them.
            get;
        }

        /// <summary>
        /// Gets a state.
        /// </summary>
        [ComVisible(false)]
        ItemState State
        {
            // When an item is deleted, a Transient sub item that still remains shows this, as the
            // ItemState comment describes.
            get;
        }


    }
}
