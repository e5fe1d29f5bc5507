/*
 * Models one hardware channel of a monitoring module, identified only by its channel number. The
 * number is fixed at construction and returned by ChannelNo. The class implements ITreeItem
 * alongside IHWChannel, and State always reports ItemState.None. It keeps no reference to a
 * module, its pins or its signals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.HWSystem.Plugin;

namespace torneTec.HostCoreServer.HWSystem.Plugins.Monitoring
{
    /// <summary>
    /// Hardware channel class. Arrangement of either an analog or a digital channel block connector.
    /// </summary>
    internal class HwChannel : IHWChannel, ITreeItem
    {
        /// <summary>
        /// This field is readonly and no range check is made, so any uint, including 0, is accepted
        /// and never changes.
        /// </summary>
        private readonly uint channelNo;

        /// <summary>
        /// Creates a new <see cref="HwChannel"/> instance.
        /// </summary>
        /// <param name="channelNo">Current hardware channel.</param>
        internal HwChannel(uint channelNo)
        {
            this.channelNo = channelNo;
        }

        #region IHWChannel Members

        /// <summary>
        /// Gets number of the current hardware channel.
        /// </summary>
        public uint ChannelNo
        {
            get { return channelNo; }
        }

        #endregion

        #region ITreeItem Members

        public ComponentType Component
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

        /// <summary>
        /// There are two Parent properties. This public one is typed IHWModule, while the explicit
        /// ITreeItem.Parent below is chosen when the channel is used through ITreeItem.
        /// </summary>
        public IHWModule Parent
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        ITreeItem ITreeItem.Parent
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ICollection<IConnectorPin> Pins
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IConsistentNode Properties
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public uint RelativeSlot
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ICollection<IHWSignal> Signals
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ItemState State
        {
            // This is constant, so callers reading it through ITreeItem never see the channel
            // change state.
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

        public bool IsBlockCreatable()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
