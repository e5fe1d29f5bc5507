/*
 * Works out parent and child relations between module positions from an XML topology read from an
 * embedded resource. The constructor turns each element under TreeStructure/Topology into a
 * Comparer keyed by parent type, and GetDirectSubelements and GetParent apply these to a given
 * module list. GetCompleteTreePart and GetParentOrDummy instead read Child elements to build a
 * parent from the child's own coordinates. They then swap in a real module with the same type and
 * coordinates when one exists.
 */
using System;
using torneTec.HostCoreServer.HWSystem.Frame;
using System.Xml;
using System.Collections.Generic;
using System.Collections;

namespace torneTec.HostCoreServer.HWSystem
{
    using ModulePosition = Frame.ModulePosition;

    public class ModulePositionCompare : IModulePositionCompare
    {
        private const uint DefaultPosition = 0;
        private string filename;
        /// <summary>
        /// Maps each parent type to its rules; when two Topology elements share a name, only the
        /// first is kept.
        /// </summary>
        private Dictionary<string, Comparer> comparers = new Dictionary<string, Comparer>(8);
        private XmlDocument doc;

        public ModulePositionCompare(string filename)
        {
            this.filename = filename;

            XmlDocument doc = LoadXmlDocument(filename);
            foreach (XmlNode node in doc.SelectSingleNode("//TreeStructure/Topology"))
            {
                Comparer comp = new Comparer(node);
                if (!comparers.ContainsKey(comp.Type))
                {
                    comparers.Add(comp.Type, comp);
                }
            }
        }

        public ModulePositionCompare()
            : this("torneTec.HostCoreServer.HWSystem.DefaultChildren.xml")
        {
        }

        #region Implementation of IModulePositionCompare

        /// <summary>
        /// Climbs from the child. Each step builds a parent from the XML, replaces it with a
        /// matching real module if there is one, and treats that as the next child. It stops when
        /// no Child element names the type. The list runs nearest parent first and is empty when no
        /// rule names the child's type.
        /// </summary>
        public virtual ICollection<ModulePosition> GetCompleteTreePart(IEnumerable<ModulePosition> realModules, ModulePosition child)
        {
            // Get the parent positions
            List<ModulePosition> parentPositions = new List<ModulePosition>();


            XmlDocument doc = LoadXmlDocument(this.filename);

            ModulePosition tempChild = child;

            while ((tempChild = GetParent(tempChild, doc)) != null)
            {
                tempChild = GetRealParent(realModules, tempChild);
                parentPositions.Add(tempChild);
            }

            return parentPositions;
        }

        public virtual IList<ModulePosition> GetDirectSubelements(IEnumerable<ModulePosition> modules, ModulePosition parent)
        {
            List<ModulePosition> children = new List<ModulePosition>();

            Comparer comp;
            // Parent types with no rules yield an empty list; otherwise the matches are ordered by
            // Sorter.
            if (comparers.TryGetValue(parent.ModuleType, out comp))
            {
                foreach (ModulePosition position in modules)
                {
                    if (comp.Compare(parent, position))
                        children.Add(position);
                }
            }
            children.Sort(new Sorter() as IComparer<ModulePosition>);
            return children;
        }

        public virtual ModulePosition GetParent(IEnumerable<ModulePosition> modules, ModulePosition child)
        {
            ModulePosition parent = null;

            Comparer comp;
            // The first module in enumeration order whose rules accept the child wins; the result
            // is null when none does.
            foreach (ModulePosition position in modules)
            {
                if (this.comparers.TryGetValue(position.ModuleType, out comp))
                {
                    if (comp.Compare(position, child))
                    {
                        parent = position;
                        break;
                    }
                }
            }

            return parent;
        }

        /// <summary>
        /// Returns the parent built from the XML when no real module matches it, and null only when
        /// no Child element names the child's type.
        /// </summary>
        public virtual ModulePosition GetParentOrDummy(IEnumerable<ModulePosition> realModules, ModulePosition child)
        {
            XmlDocument doc = LoadXmlDocument(this.filename);
            ModulePosition parent = GetParent(child, doc);
            return parent == null ? null : GetRealParent(realModules, parent);
        }

        /// <summary>
        /// Takes the first Child element whose type equals the child's, and the name of its
        /// enclosing element is the parent type. Coordinates named on the Child element are copied
        /// from the child, and the others become 0. For example, a Child with rack and board, for a
        /// child at system 2, rack 3, layer 1, board 4, slot 5, yields system 0, rack 3, layer 0,
        /// board 4, slot 0.
        /// </summary>
        protected virtual ModulePosition GetParent(ModulePosition child, XmlDocument doc)
        {
            // Get the correct parent layer setting for the given child
            string path = string.Format("//TreeStructure/Topology/*/Child[@type='{0}']", child.ModuleType);
            XmlNode node = doc.SelectSingleNode(path);

            ModulePosition pos = null;

            if (node != null)
            {
                string parentType = node.ParentNode.Name;
                pos = new ModulePosition(
                    GetPositionInfo(node, "system", child.System),
                    GetPositionInfo(node, "rack", child.Rack),
                    GetPositionInfo(node, "unit", child.Layer),
                    GetPositionInfo(node, "board", child.Board),
                    GetPositionInfo(node, "slot", child.Slot),
                    GetVirtualDsNumber(parentType, child),
                    parentType);
            }

            return pos;
        }

        /// <summary>
        /// Only whether the attribute exists matters; its value is never read here.
        /// </summary>
        private static uint GetPositionInfo(XmlNode node, string attrName, uint position)
        {
            if (node.Attributes.GetNamedItem(attrName) == null)
            {
                return DefaultPosition; // set default parent to 0 => make indipendend from attribute existing
            }
            else
            {
                return position;
            }
        }

        /// <summary>
        /// Without a module list, or when nothing matches, the built parent itself is returned.
        /// </summary>
        private ModulePosition GetRealParent(IEnumerable<ModulePosition> realModules, ModulePosition parent)
        {
            if (realModules == null)
                return parent;

            foreach (ModulePosition module in realModules)
            {
                if (IsRealParent(parent, module))
                {
                    return module;
                }
            }
            return parent;
        }

        /// <summary>
        /// Channel is not compared, so a parent matches whatever channel the module has.
        /// </summary>
        protected virtual bool IsRealParent(ModulePosition parent, ModulePosition module)
        {
            return (module.ModuleType == parent.ModuleType) &&
                    (module.Slot == parent.Slot) &&
                    (module.Board == parent.Board) &&
                    (module.Layer == parent.Layer) &&
                    (module.Rack == parent.Rack) &&
                    (module.System == parent.System) &&
                    (module.DSNumber == parent.DSNumber);


        }

        /// <summary>
        /// IONode and Board parents take the child's DS number; any other parent type gets 0.
        /// </summary>
        protected virtual uint GetVirtualDsNumber(string parentType, ModulePosition child)
        {
            uint dsNumber;

            switch (parentType)
            {
                case "IONode":
                case "Board":
                    {
                        dsNumber = child.DSNumber;
                        break;
                    }
                default:
                    {
                        dsNumber = 0; //In network DS Number is not relevant for parenting
                        break;
                    }
            }
            return dsNumber;
        }

        #endregion

        /// <summary>
        /// The first loaded document is cached in doc, and later calls return it whatever filename
        /// they pass.
        /// </summary>
        private XmlDocument LoadXmlDocument(string filename)
        {
            if (doc == null)
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream stream = assembly.GetManifestResourceStream(filename);

                doc = new XmlDocument();
                doc.Load(stream);
            }

            return doc;
        }
    }
}
