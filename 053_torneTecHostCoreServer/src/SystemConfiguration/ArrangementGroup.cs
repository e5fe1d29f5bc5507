/*
 * Models a named node in the arrangement tree: it holds ordered child groups and arrangements, and
 * reports blocks, links and ports gathered from them. Renaming checks sibling uniqueness through
 * the shared SystemConfiguration and announces this node and all its descendants as renamed. Read
 * and Write map the subtree to and from nested WorkingViewGroup and WorkingView serialization
 * nodes; arrangements read back are also registered with the configuration. Child order is
 * significant, because AddSubGroup with a follower inserts before that sibling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using torneTec.HostCoreServer.TopologyEditing;

#pragma warning disable CS1591

namespace torneTec.HostCoreServer.SystemConfiguration
{
   public class ArrangementGroup : IArrangementGroup, ITopologyElement, ICoreSerialize
   {
      private readonly SystemConfiguration systemConfig;
      private readonly object syncRoot = new object();
      /// <summary>
      /// The order of this list is the display and serialization order of the children.
      /// </summary>
      private readonly List<IArrangementGroup> subGroups = new List<IArrangementGroup>();

      private string name;
      private IArrangementGroup parent;

      public ArrangementGroup(string name, IArrangementGroup parent, SystemConfiguration systemConfig)
      {
         this.name = name;
         this.parent = parent;
         this.systemConfig = systemConfig;
      }

      public string GetHierarchicalName()
      {
         // Example: group "B" under top-level group "A" yields "A", the platform directory
         // separator, then "B"; deeper levels prepend recursively.
         IArrangementGroup parent = this.Parent;
         StringBuilder name = new StringBuilder(this.Name);
         if (parent != null)
         {
            name.Insert(0, Path.DirectorySeparatorChar);
            name.Insert(0, parent.GetHierarchicalName());
         }
         return name.ToString();
      }

      public string Name
      {
         get
         {
            return this.name;
         }
         set
         {
            if (string.IsNullOrEmpty(value))
            {
               throw new ArgumentException("Arrangement name cannot be null or empty.");
            }
            // Locks are taken in a fixed order: this node's lock first, then the configuration's
            // lock.
            lock (this.syncRoot)
            {
               lock (systemConfig.SyncRoot)
               {
                  // Assigning the current name is a no-op, so no uniqueness error and no event are
                  // raised.
                  if (value != name)
                  {
                     List<IArrangementGroup> renamedElements = new List<IArrangementGroup>();

                     // Uniqueness is checked only among siblings under the same parent; a null
                     // parent means the top level.
                     if (!systemConfig.IsUniqueLocalName(parent, value))
                     {
                        throw new DuplicatedNameException(string.Format(CultureInfo.CurrentCulture, "Arrangement '{0}' already exists", value));
                     }

                     this.name = value;
                     renamedElements.Add(this);

                     // Every descendant is reported as renamed along with this node, because all
                     // of their hierarchical names change with it.
                     GetRenamedArragnements(renamedElements, this);

                     ArrangementsChangedEventArgs args = new ArrangementsChangedEventArgs(null, null, renamedElements);
                     systemConfig.OnArrangementsChanged(args);
                  }
               }
            }
         }
      }

      private void GetRenamedArragnements(List<IArrangementGroup> renamedElements, IArrangementGroup group)
      {
         foreach (var ag in group.SubGroups)
         {
            renamedElements.Add(ag);
            GetRenamedArragnements(renamedElements, ag);
         }
      }

      public ICollection<IBlock> Blocks
      {
         get
         {
            // A dictionary keyed by block removes duplicates when several children report the same
            // block.
            Dictionary<IBlock, bool> blocks = new Dictionary<IBlock, bool>();
            foreach (IArrangementGroup subGroup in SubGroups)
            {
               foreach (IBlock block in subGroup.Blocks)
               {
                  blocks[block] = true;
               }
            }
            return blocks.Keys;
         }
      }

      public IEnumerable<IArrangementGroup> SubGroups
      {
         get
         {
            return subGroups;
         }
      }

      public ICollection<ILink> Links
      {
         get
         {
            Dictionary<ILink, bool> links = new Dictionary<ILink, bool>();
            foreach (IArrangementGroup subGroup in subGroups)
            {
               // Children that return null for Links are skipped.
               if (subGroup.Links != null)
               {
                  foreach (ILink link in subGroup.Links)
                  {
                     links[link] = true;
                  }
               }
            }
            return links.Keys;
         }
      }

      public IArrangementGroup Parent
      {
         get { return this.parent; }
      }

      public void SetParent(IArrangementGroup parent)
      {
         this.parent = parent;
      }

      public ICollection<IPort> Ports
      {
         get
         {
            // Unlike Blocks and Links, ports are concatenated without removing duplicates.
            List<IPort> ports = new List<IPort>();
            foreach (IArrangementGroup subGroup in subGroups)
            {
               foreach (IPort port in subGroup.Ports)
               {
                  ports.Add(port);
               }
            }
            return ports;
         }
      }

      public ITopologyClass GetTopologyClass()
      {
         return ArrangementClass.ARRANGEMENT_GROUP;
      }

      public void Read(ICoreSerializeNode node)
      {
         lock (this.syncRoot)
         {
            if (node != null)
            {
               foreach (ICoreSerializeNode child in node.Nodes)
               {
                  // Child nodes with any other name are ignored. Each child is attached before its
                  // own content is read, so nested reads already see the correct parent.
                  if (child.Name.Equals("WorkingViewGroup"))
                  {
                     ArrangementGroup ag = new ArrangementGroup(child.Attributes.Item("name").Value, this, systemConfig);
                     this.AddSubGroup(ag);
                     ag.Read(child);
                  }
                  else if (child.Name.Equals("WorkingView"))
                  {
                     Arrangement arrangement = new Arrangement(child.Attributes.Item("name").Value, systemConfig);
                     arrangement.SetParent(this);

                     this.AddSubGroup(arrangement);

                     arrangement.Read(child);

                     // Arrangements are registered with the configuration as they are read; nested
                     // groups are only attached to this node.
                     systemConfig.AddArrangement1(arrangement);
                  }
               }
            }
         }
      }

      public void Write(ICoreSerializeNode node)
      {
         lock (this.syncRoot)
         {
            if (node != null)
            {
               WriteInternal(this, node);
            }
         }
      }

      private static void WriteInternal(IArrangementGroup arrangementGroup, ICoreSerializeNode node)
      {
         foreach (var ag in arrangementGroup.SubGroups)
         {
            string type = ag.GetTopologyClass().Name;

            // The topology class name is compared with the enum member names, so these branches
            // depend on ArrangementClass naming its classes "Arrangement" and "ArrangementGroup".
            if (type.Equals(ArrangementElementType.Arrangement.ToString()))
            {
               ICoreSerializeNode childNode = node.Nodes.Create("WorkingView");
               childNode.Attributes.Create("name").Value = ag.Name;
               ((Arrangement)ag).Write(childNode);
            }
            else if (type.Equals(ArrangementElementType.ArrangementGroup.ToString()))
            {
               ICoreSerializeNode childNode = node.Nodes.Create("WorkingViewGroup");
               childNode.Attributes.Create("name").Value = ag.Name;
               // A nested group writes only its name and recurses into its children; each
               // arrangement writes its own content.
               WriteInternal(ag, childNode);
            }
         }
      }

      internal void AddSubGroup(IArrangementGroup childNode)
      {
         subGroups.Add(childNode);
      }

      internal void AddSubGroup(IArrangementGroup subGroup, IArrangementGroup follower)
      {
         if (follower == null)
         {
            AddSubGroup(subGroup);
            return;
         }

         // The new child goes directly before the follower. If the follower is not a child,
         // IndexOf returns -1 and Insert throws ArgumentOutOfRangeException.
         int index = subGroups.IndexOf(follower);
         subGroups.Insert(index, subGroup);
      }

      internal void RemoveSubGroup(IArrangementGroup childNode)
      {
         subGroups.Remove(childNode);
      }
   }
}
