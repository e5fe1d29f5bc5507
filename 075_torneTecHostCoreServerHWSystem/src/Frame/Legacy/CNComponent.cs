/*
 * Builds one computation-node component and its channels from a list of MCComponentPart
 * descriptions. The constructor walks the parts in order. It copies each part's name, type name,
 * unit number, signal type and direction into the fields, and appends that part's channels through
 * SetComponentChannels. As a result, the scalar fields end up holding the last part's values,
 * while the channel list gathers channels from every part. Each channel is a CNChannel whose
 * signal takes its position from the owning ComputationNode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Frame.Legacy
{
    using IConsistentNode = torneTec.HostCoreServer.IConsistentNode;

    [ComVisible(true)]
    internal class CNComponent : MarshalByRefObject, ICNComponent
    {
        #region Member variables

        readonly ComputationNode cnNode;
        readonly string name;
        readonly string sigtype;
        readonly string typename;
        readonly uint unitno;

        [NonSerialized]
        private readonly PortDirection SigDir;

        [NonSerialized]
        private readonly List<ICNChannel> channels = new List<ICNChannel>();

        [NonSerialized]
        private List<ICNComponent> components = new List<ICNComponent>();

        #endregion //Member variables

        #region Constructor
        internal CNComponent(IList<MCComponentPart> mcComponentParts, ComputationNode cnNode)
        {
            this.cnNode = cnNode;
            // With an empty parts list the loop never runs: the name and type fields stay null,
            // UnitNo stays 0 and no channels are created.
            foreach (MCComponentPart mcComponentPart in mcComponentParts)
            {
                name = mcComponentPart.Name;
                typename = mcComponentPart.TypeName;
                unitno = mcComponentPart.NameIndex;
                sigtype = mcComponentPart.SigType.ToString();
                SigDir = mcComponentPart.SigDir;
                SetComponentChannels(
                        mcComponentPart.NumberOfChannels,
                        mcComponentPart.StartChan,
                        mcComponentPart.StartPinNo,
                        mcComponentPart.Name,
                        mcComponentPart.BaseFunc,
                        mcComponentPart.SigType.ToString());
            }
        }
        #endregion //Constructor

        #region ICNComponent Members

        public ICollection<ICNChannel> Channels
        {
            // The read-only view stops callers from adding channels, but it still shows channels
            // that SetComponentChannels appends later.
            get { return channels.AsReadOnly(); }
        }

        public IConsistentNode Properties
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public ICollection<ICNComponent> SubComponents
        {
            // Unlike Channels, this returns the list itself, so callers can change it.
            get { return components; }
        }

        public string TypeName
        {
            get { return typename; }
        }

        public uint UnitNo
        {
            get { return unitno; }
        }

        #endregion

        public override object InitializeLifetimeService()
        {
            return null;
        }


        internal ComputationNode CnNode
        {
            get { return cnNode; }
        }


        /// <summary>
        /// Appends NoChannels channels after any existing ones. Each channel's pin number, name and
        /// description are derived from the loop index.
        /// </summary>
        internal void SetComponentChannels(
            uint NoChannels,
            uint startChan,
            uint StartPinNo,
            string name,
            string BaseFunc,
            string sigtype)
        {
            // For example, with startChan 4, NoChannels 3 and StartPinNo 20, the loop runs for 4,
            // 5 and 6. That gives pins 20, 21 and 22, and names ending ", Ch05", ", Ch06" and ",
            // Ch07", because the shown number is loop + 1 padded to two digits. NoChannels 0 adds
            // nothing.
            for (uint loop = startChan; loop < (startChan + NoChannels); loop++)
            {
                uint pinNo = StartPinNo + (loop - startChan);
                string ChannelName = name + ", Ch" + (loop + 1).ToString("D2");
                string SigDescription = BaseFunc + ", Ch" + (loop + 1).ToString("D2");
                // Each channel's ChannelNumber comes from its position in this component's list,
                // not from startChan. In the example above, the first new channel reports 1 if
                // this is the first part, even though its name says Ch05.
                ICNChannel cnChannel = new CNChannel(this, ChannelName, SigDescription, (int) pinNo, sigtype);
                channels.Add(cnChannel);
            }
        }
    }
}
