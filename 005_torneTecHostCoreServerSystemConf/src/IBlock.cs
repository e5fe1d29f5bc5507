using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes the interface for a block instance.
    /// </summary>
    [ComVisible(true), Guid("487C9337-A8B7-435c-99D2-C78DCFA21992")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBlock: ISubBlock, ISignalChainElement
    {
        /// <summary>
        /// Gets the ID of the block.
        /// </summary>
        [DispId(100)]
        string Id
        {
            // Id identifies the block across calls, while Name is user defined and may change, so
            // lookups such as GetBlock take the Id.
            get;
        }

        /// <summary>
        /// Gets the <see cref="torneTec.HostCoreServer.SystemConfiguration.BlockType">type</see> of the block.
        /// </summary>
        [DispId(101)]
        BlockType BlockType
        {
            // BlockType and BlockState are separate: BlockState is a flags enum, so a block may
            // carry more than one state bit at a time.
            get;
        }

        /// <summary>
        /// Gets the <see cref="torneTec.HostCoreServer.SystemConfiguration.BlockState">state</see> of the block.
        /// </summary>
        [DispId(102)]
        BlockState BlockState
        {
            get;
        }

        /// <summary>
        /// Gets a user defined block name.
        /// </summary>
        [DispId(104)]
        string Name
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="torneTec.HostCoreServer.SystemConfiguration.ComponentType">component</see> of the block.
        /// </summary>
        [ComVisible(false)]
        ComponentType Component
        {
            // Component and TreeItem are hidden from COM, so COM clients cannot reach the
            // component or tree item through IBlock.
            get;
        }

        /// <summary>
        /// Gets the <see cref="ITreeItem">tree item</see> of the block.
        /// </summary>
        [ComVisible(false)]
        ITreeItem TreeItem
        {
            get;
        }

    }
}
