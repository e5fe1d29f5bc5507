/*
 * Represents one channel of a CNComponent as a remotable, COM-visible object that owns that
 * channel's signal list. CNComponent creates each channel with exactly one CNSignal, built from
 * the parent's computation node. The channel works out its own number from where it sits in the
 * parent's channel list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.HWSystem;


namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;

    [ComVisible(true)]
    [DebuggerDisplay("{name} (Ch {ChannelNumber})")]
    public class CNChannel : MarshalByRefObject, ICNChannel
    {
        #region Member variables

        private readonly string name;
        private readonly CNComponent parent;

        [NonSerialized]
        private readonly List<ICNSignal> signals = new List<ICNSignal>();

        #endregion //Member variables

        #region Constructor

        /// <summary>
        /// The parent must already have its CnNode set, because the signal built here reads that
        /// node's module position.
        /// </summary>
        internal CNChannel(CNComponent parent, string name, string desc, int pinNumber, string sigtype)
        {
            this.name = name;
            this.parent = parent;
            signals.Add(new CNSignal(parent.CnNode, name, desc, pinNumber, sigtype));
        }

        #endregion //Constructor

        #region ICNChannel Members

        /// <summary>
        /// The number is the 1-based position in parent.Channels, found by a linear scan; the third
        /// channel in the list returns 3. A channel missing from the list returns the list's count,
        /// and an empty list gives 0.
        /// </summary>
        public uint ChannelNumber
        {
            get
            {
                uint i = 0;
                foreach (ICNChannel channel in parent.Channels)
                {
                    i++;
                    if (channel == this)
                        break;
                }
                return i;
            }
        }

        public IConsistentNode Properties
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ICollection<ICNSignal> Signals
        {
            get { return signals; }
        }
        #endregion

        /// <summary>
        /// Returning null gives the remoting lease no expiry, so a remote proxy to this channel
        /// stays valid as long as the process runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
