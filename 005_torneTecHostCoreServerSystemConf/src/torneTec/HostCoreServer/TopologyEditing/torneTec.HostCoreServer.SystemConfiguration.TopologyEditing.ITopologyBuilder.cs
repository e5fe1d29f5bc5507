/*
 * Edits a topology of elements, where each position is given by a parent and a follower element.
 * It lists the classes that can be created at a position and creates, deletes, moves and copies
 * elements. IsDeletable, IsMovable and IsPasteable let a caller ask before DeleteElement,
 * MoveElement and CopyElement.
 */
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.TopologyEditing
{
    public interface ITopologyBuilder
    {
        /// <summary>
        /// The list depends on both parent and follower, so the same parent can offer different
        /// classes at different positions.
        /// </summary>
        ICollection<ITopologyClass> GetCreatableElementClasses(ITopologyElement parent,
                                                           ITopologyElement follower);

        ITopologyElement CreateElement(ITopologyClass topologyClass, ITopologyElement parent,
                                       ITopologyElement follower);

        bool IsDeletable(ITopologyElement element);

        void DeleteElement(ITopologyElement element);


        /// <summary>
        /// The Obsolete attribute makes every call to this method compile with a warning.
        /// </summary>
        [Obsolete("Use IsPastable or IsMovable instead.")]
        bool IsInsertable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower);

        void MoveElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower);

        /// <summary>
        /// The copy comes back as the return value, while MoveElement returns nothing; deepCopy is
        /// passed with the position.
        /// </summary>
        ITopologyElement CopyElement(ITopologyElement element,
                                     ITopologyElement parent, ITopologyElement follower,
                                     bool deepCopy);

        bool IsMovable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower);
        bool IsPasteable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower);
    }
}
