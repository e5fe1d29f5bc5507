/*
 * Supplies a common base for tree items that reports ComponentType.None as the component and
 * ItemState.None as the state. The class keeps no fields, so every instance answers these the same
 * way. HardwareObject builds on it and adds a module position, and ComputationNode builds on
 * HardwareObject in turn.
 */
using System;
using System.Collections;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;

    /// <summary>
    /// Being abstract, it is only used through derived types; it implements ITreeItem directly, so
    /// those types get the interface mapping without redeclaring these members.
    /// </summary>
    internal abstract class AbstractTreeItem : ITreeItem
    {
        #region ITreeItem members

        /// <summary>
        /// This property is not virtual, so every derived item reports ComponentType.None unless
        /// that item re-implements ITreeItem itself.
        /// </summary>
        public ComponentType Component
        {
            get { return ComponentType.None; }
        }

        public IBlock ExistingBlock
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IList ExistingBlocks
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string Name
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ITreeItem Parent
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IConsistentNode Properties
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// This property is likewise non-virtual and constant, so any item built on this base
        /// reports None whatever its own condition.
        /// </summary>
        public ItemState State
        {
            get { return ItemState.None; }
        }

        public ICollection SubTreeItems
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string TreeItemType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IBlock Create(IArrangement arrangement, IBlock follower)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsBlockCreatable()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
