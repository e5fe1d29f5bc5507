/*
 * Decides from XML rules whether one module position is a direct child of another. Comparer holds,
 * for one parent module type taken from an XML element name, one ComparerModulePosition per child
 * node. Its Compare accepts a candidate when any of these rules matches. Each rule names a child
 * type and lists which coordinates the child must share with its parent.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
    using ModulePosition = Frame.ModulePosition;

    internal class Comparer
    {
        private ComparerModulePosition[] possibleChilds;
        private readonly string type;

        internal Comparer(XmlNode node)
        {
            // The element name is the parent module type, and ModulePositionCompare uses it as its
            // dictionary key.
            this.type = node.Name;
            possibleChilds = new ComparerModulePosition[node.ChildNodes.Count];

            for (int i = 0; i < node.ChildNodes.Count; i++)
                possibleChilds[i] = new ComparerModulePosition(node.ChildNodes[i]);
        }

        public string Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Returns true at the first rule that accepts the pair, and false when no rule does or the
        /// element had no child nodes.
        /// </summary>
        internal bool Compare(ModulePosition parent, ModulePosition possibleChild)
        {
            for (int i = 0; i < possibleChilds.Length; i++)
            {
                if (possibleChilds[i].Compare(parent, possibleChild))
                    return true;
            }

            return false;
        }
    }

    internal struct ComparerModulePosition
    {
        private readonly int board;
        private readonly int channel;
        private readonly int rack;
        private readonly int slot;
        private readonly int system;
        private readonly string type;
        private readonly int unit;
        private readonly int dsNumber;

        internal ComparerModulePosition(XmlNode node)
        {
            this.type = Convert.ToString(node.Attributes["type"].Value);

            this.system = GetPosition(node.Attributes["system"]);
            this.unit = GetPosition(node.Attributes["unit"]);
            this.rack = GetPosition(node.Attributes["rack"]);
            this.board = GetPosition(node.Attributes["board"]);
            this.slot = GetPosition(node.Attributes["slot"]);
            this.channel = GetPosition(node.Attributes["channel"]);
            this.dsNumber = GetPosition(node.Attributes["dsNumber"]);
        }

        /// <summary>
        /// A missing attribute yields -1, which means the coordinate is not checked; "parent"
        /// yields 0, and digits parse to their number. Compare only tests for -1, so any present
        /// attribute makes that coordinate required to match the parent's.
        /// </summary>
        private static int GetPosition(XmlAttribute attr)
        {
            if (attr == null)
                return -1;

            string value = attr.Value;
            if (value != null && value == "parent")
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(attr.Value);
            }
        }

        /// <summary>
        /// Type must match exactly, and each coordinate the rule names must equal the parent's;
        /// unit is checked against Layer.
        /// </summary>
        internal bool Compare(ModulePosition parent, ModulePosition position)
        {
            bool isEqual = true;

            if (this.type != position.ModuleType)
                isEqual = false;

            if (parent.System != position.System && this.system != -1)
                isEqual = false;

            if (parent.Rack != position.Rack && this.rack != -1)
                isEqual = false;

            if (parent.Layer != position.Layer && this.unit != -1)
                isEqual = false;

            if (parent.Board != position.Board && this.board != -1)
                isEqual = false;

            if (parent.Slot != position.Slot && this.slot != -1)
                isEqual = false;

            if (parent.Channel != position.Channel && this.channel != -1)
                isEqual = false;

            if (parent.DSNumber != position.DSNumber && this.dsNumber != -1)
                isEqual = false;

            return isEqual;
        }
    }
}
