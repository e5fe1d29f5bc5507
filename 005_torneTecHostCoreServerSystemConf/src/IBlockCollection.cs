using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes the interface for a collection of <see cref="IBlock">blocks</see>.
    /// </summary>
    [ComVisible(true), Guid("3211ADE7-8F4D-46d9-96C3-3211DE9B187D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBlockCollection: IBlockCollectionEvents, IEnumerable
    {
        /// <summary>
        /// Moves the specified block behind to the specified <paramref name="follower"/>.
        /// </summary>
        /// <param name="block">The block to move.</param>
        /// <param name="follower">The following block.</param>
        [DispId(1)]
        void MoveBlock(IBlock block, IBlock follower);

        /// <summary>
        /// Moves the specified blocks behind to the specified <paramref name="follower"/>.
        /// </summary>
        /// <param name="blocks">The blocks to move.</param>
        /// <param name="follower">The following block.</param>
        [ComVisible(false)]
        void MoveBlocks(IEnumerable<IBlock> blocks, IBlock follower);


        /// <summary>
        /// Determines whether the specified <paramref name="item"/> is in the arrangement.
        /// </summary>
        /// <param name="item">The block to check.</param>
        [DispId(2)]
        bool Contains(IBlock item);

        /// <summary>
        /// Gets the <see cref="int">number</see> of blocks.
        /// </summary>
        [DispId(3)]
        int Count { get; }

    }
}
