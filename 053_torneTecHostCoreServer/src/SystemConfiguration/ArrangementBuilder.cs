/*
 * Implements the editing rules and operations for a tree of arrangement groups and arrangements.
 * The public ITopologyBuilder methods answer permission questions (creatable classes, delete,
 * move, paste, insert) and route create, copy and delete requests by the element's
 * ArrangementClass element type to private helpers. Each helper edits the tree through
 * ArrangementGroup.AddSubGroup/RemoveSubGroup or the SystemConfiguration roots. It then raises
 * SystemConfiguration.OnArrangementsChanged with lists of created, deleted and affected parent
 * groups plus a top-level flag. A null parent means the top level, and a follower names the
 * sibling the element is placed before.
 */
using System;
using System.Collections.Generic;

using torneTec.HostCoreServer.TopologyEditing;

#pragma warning disable CS1591

namespace torneTec.HostCoreServer.SystemConfiguration
{
   public class ArrangementBuilder : ITopologyBuilder
   {
      /// <summary>
      /// Generated group names are this prefix plus a three-digit counter, e.g. counter 7 gives the
      /// suffix "007".
      /// </summary>
      internal const string ARRANGEMENTGROUP_DEFAULT_PREFIX = "View Group_";

      /// <summary>
      /// Shared registry: names are checked against it, top-level elements live in its roots, and
      /// every create, copy, delete and move reports its changes through its OnArrangementsChanged.
      /// </summary>
      private readonly SystemConfiguration systemConfiguration;

      public ArrangementBuilder(SystemConfiguration systemConfiguration)
      {
         this.systemConfiguration = systemConfiguration;
      }

      public ICollection<ITopologyClass> GetCreatableElementClasses(ITopologyElement parent, ITopologyElement follower)
      {
         List<ITopologyClass> elementClasses = new List<ITopologyClass>();
         // Both classes can be created at the top level or under a group. Under an arrangement, or
         // under a parent whose class is not an ArrangementClass, the list stays empty.
         if (parent == null)
         {
            elementClasses.Add(ArrangementClass.ARRANGEMENT);
            elementClasses.Add(ArrangementClass.ARRANGEMENT_GROUP);
         }
         else
         {
            ArrangementClass parentClass = (parent.GetTopologyClass() as ArrangementClass);
            if (parentClass != null && parentClass.ElementType == ArrangementElementType.ArrangementGroup)
            {
               elementClasses.Add(ArrangementClass.ARRANGEMENT);
               elementClasses.Add(ArrangementClass.ARRANGEMENT_GROUP);
            }
         }
         return elementClasses;
      }

      public bool IsDeletable(ITopologyElement element)
      {
         IArrangementGroup group = element as IArrangementGroup;
         if (group != null)
         {
            // Only top-level groups named "Global" or "Temporary" are protected; a nested group
            // with one of these names can still be deleted.
            if (group.Name.Equals("Global") || group.Name.Equals("Temporary"))
            {
               if (group.Parent == null)
               {
                  return false;
               }
            }
         }
         // Any other arrangement group or arrangement is deletable; elements that are not
         // IArrangementGroup are not.
         return element is IArrangementGroup;
      }

      public bool IsMovable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
      {
         // With no follower, the element is appended, so only the parent rules in the two-argument
         // overload apply.
         if (follower == null)
         {
            return IsMovable(element, parent);
         }
         if (element == follower) return false;

         IArrangementGroup group = element as IArrangementGroup;
         if (group != null)
         {
            // Only direct subgroups of the element are rejected as followers here; deeper
            // descendants are caught by the ancestor walk in the core rule, because their group
            // would be the target parent.
            foreach (var ag in group.SubGroups)
            {
               if (follower == ag) return false;
            }
         }

         // Both follower kinds lead to the same parent check. A follower of any other kind makes
         // the position invalid.
         if (follower is IArrangementGroup)
         {
            return IsMovable(element, parent);
         }
         else if (follower is IArrangement)
         {
            return IsMovable(element, parent);
         }

         return false;
      }

      public bool IsPasteable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
      {
         if (follower == null)
         {
            // Same pattern as IsMovable, but it delegates to the weaker paste rule, which has no
            // reserved-name or name-uniqueness check.
            return IsPasteable(element, parent);
         }

         if (element == follower) return false;

         IArrangementGroup group = element as IArrangementGroup;
         if (group != null)
         {
            foreach (var ag in group.SubGroups)
            {
               if (follower == ag) return false;
            }
         }

         if (follower is IArrangementGroup)
         {
            return IsPasteable(element, parent);
         }
         else if (follower is IArrangement)
         {
            return IsPasteable(element, parent);
         }

         return false;
      }

      public bool IsInsertable(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
      {
         if (follower == null)
         {
            // Insertion is judged by the paste rules, not by the move rules.
            return IsPasteable(element, parent);
         }

         if (element == follower) return false;

         IArrangementGroup group = element as IArrangementGroup;
         if (group != null)
         {
            foreach (var ag in group.SubGroups)
            {
               if (follower == ag) return false;
            }
         }

         if (follower is IArrangementGroup)
         {
            return IsPasteable(element, parent);
         }
         else if (follower is IArrangement)
         {
            return IsPasteable(element, parent);
         }

         return false;
      }

      public ITopologyElement CreateElement(ITopologyClass topologyClass, ITopologyElement parent, ITopologyElement follower)
      {
         ArrangementClass arrangementClass = topologyClass as ArrangementClass;
         ITopologyElement result = null;
         // Classes other than ArrangementClass, and element types other than the two handled,
         // produce null and create nothing.
         if (arrangementClass != null)
         {
            switch (arrangementClass.ElementType)
            {
               case ArrangementElementType.Arrangement:
                  result = CreateArrangement(parent, follower);
                  break;
               case ArrangementElementType.ArrangementGroup:
                  result = CreateArrangementGroup(parent, follower);
                  break;
               default:
                  break;
            }
         }
         return result;
      }

      public ITopologyElement CopyElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower, bool deepCopy)
      {
         ITopologyElement result = null;
         IArrangementGroup arrangement = element as IArrangementGroup;
         if (arrangement != null)
         {
            // The cast assumes every IArrangementGroup reports an ArrangementClass; another class
            // type throws InvalidCastException. The deepCopy flag is not consulted, and group
            // copies are always recursive.
            switch (((ArrangementClass)arrangement.GetTopologyClass()).ElementType)
            {
               case ArrangementElementType.Arrangement:
                  result = CopyArrangement(element, parent, follower);
                  break;
               case ArrangementElementType.ArrangementGroup:
                  result = CopyArrangementGroup(element, parent, follower);
                  break;
               default:
                  break;
            }
         }
         return result;
      }

      public void DeleteElement(ITopologyElement element)
      {
         if (element != null)
         {
            IArrangementGroup arrangement = element as IArrangementGroup;
            if (arrangement != null)
            {
               switch (((ArrangementClass)arrangement.GetTopologyClass()).ElementType)
               {
                  case ArrangementElementType.Arrangement:
                     DeleteArrangement(element);
                     break;
                  case ArrangementElementType.ArrangementGroup:
                     DeleteArrangementGroup(element);
                     break;
                  default:
                     break;
               }
            }
         }
      }

      public void MoveElement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
      {
         // Only the parent is validated here, not the follower. MoveArrangement then inserts
         // before the follower, or appends when it is null.
         if (element != null && IsMovable(element, parent))
         {
            if (element is IArrangementGroup)
            {
               MoveArrangement(element, parent, follower);
            }
         }
      }

      /// <summary>
      /// Core move rule: the target must be null (top level) or a group that is neither the element
      /// itself nor one of its descendants.
      /// </summary>
      private bool IsMovable(ITopologyElement element, ITopologyElement parent)
      {
         IArrangementGroup arrangement = element as IArrangementGroup;
         IArrangementGroup par = null;
         if (arrangement == null)
         {
            return false;
         }

         // Top-level "Global" and "Temporary" groups stay fixed at the root, matching the
         // protection in IsDeletable.
         if (arrangement.Parent == null)
         {
            if(arrangement.Name.Equals("Global") || arrangement.Name.Equals("Temporary"))
            {
               return false;
            }
         }

         if (parent != null)
         {
            par = parent as IArrangementGroup;

            if (par == null)
            {
               return false;
            }

            if (par == arrangement)
            {
               return false;
            }

            // Walks up from the target's parent so the element cannot be moved into its own
            // subtree. Example: for A > B > C, moving A under C visits B and then A, and is
            // refused.
            for (IArrangementGroup anc = par.Parent as IArrangementGroup; anc != null; anc = anc.Parent as IArrangementGroup)
            {
               if (anc == arrangement) return false;
            }

            // Arrangements are leaves, so only group targets can take children.
            if (((ArrangementClass)par.GetTopologyClass()).ElementType == ArrangementElementType.Arrangement)
            {
               return false;
            }
         }

         //move in same parent group should be possible
         if (par != arrangement.Parent)
         {
            // A name check is needed only when the parent changes. Reordering within the same
            // parent keeps the element beside its own name, which would otherwise look like a
            // clash.
            return systemConfiguration.IsUniqueLocalName(par, arrangement.Name);
         }

         return true;
      }

      private bool IsPasteable(ITopologyElement element, ITopologyElement parent)
      {
         // Paste only checks the target shape: null or a group, not the element itself, not one of
         // its direct subgroups, and not an arrangement.
         IArrangementGroup arrangement = element as IArrangementGroup;
         IArrangementGroup par = null;
         if (arrangement == null)
         {
            return false;
         }

         if (parent != null)
         {
            par = parent as IArrangementGroup;

            if (par == null)
            {
               return false;
            }

            if (par == arrangement)
            {
               return false;
            }

            foreach (var ag in arrangement.SubGroups)
            {
               if (ag == par) return false;
            }

            if (((ArrangementClass)par.GetTopologyClass()).ElementType == ArrangementElementType.Arrangement)
            {
               return false;
            }
         }
         return true;
      }

      private ITopologyElement CreateArrangementGroup(ITopologyElement parent, ITopologyElement follower)
      {
         IArrangementGroup followerGroup = follower as IArrangementGroup;

         ArrangementGroup result;
         // If parent is anything other than an ArrangementGroup, including a non-null element of
         // another type, the new group goes to the top level.
         ArrangementGroup arrangementGroup = parent as ArrangementGroup;
         if (arrangementGroup != null)
         {
            // The default name is made unique across every arrangement element known to the
            // configuration, not only among siblings.
            result = new ArrangementGroup(GetArrangementGroupName(systemConfiguration.GetAllArrangements()), arrangementGroup, systemConfiguration);
            arrangementGroup.AddSubGroup(result, followerGroup);
            // The parent is listed as affected and the top-level flag is false, so listeners
            // refresh only that parent's children.
            systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(new ArrangementGroup[] { result }, null, null, new ArrangementGroup[] { arrangementGroup }, false));
         }
         else
         {
            result = new ArrangementGroup(GetArrangementGroupName(systemConfiguration.GetAllArrangements()), null, systemConfiguration);
            // At the top level, the new group is registered with AddArrangement1 and the event
            // sets the top-level flag.
            systemConfiguration.AddArrangement1(result);
            systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(new ArrangementGroup[] { result }, null, null, null, true));
         }

         return result;
      }

      private string GetArrangementGroupName(IEnumerable<IArrangementGroup> arrangementList)
      {
         int i = 1;

         List<IArrangementGroup> agList = new List<IArrangementGroup>();
         foreach (var agTmp in arrangementList)
         {
            var ag = agTmp as ArrangementGroup;
            if (ag != null)
            {
               agList.Add(ag);
            }
         }

         // Picks the lowest free counter from 1 to 999. Example: if "View Group_001" and "View
         // Group_002" exist, the loop stops at 3 and returns "View Group_003". If all 999 are
         // taken, i reaches 1000 and "View Group_1000" is returned without a further check.
         for (; i < 1000 && agList.Exists(new FindArrangementGroupName(ARRANGEMENTGROUP_DEFAULT_PREFIX + i.ToString("D3")).CompareName); i++) ;

         return ARRANGEMENTGROUP_DEFAULT_PREFIX + i.ToString("D3");
      }

      private ITopologyElement CreateArrangement(ITopologyElement parent, ITopologyElement follower)
      {
         IArrangementGroup followerGroup = follower as IArrangementGroup;

         // Arrangement names come from the configuration's own generator. The arrangement is
         // registered with AddArrangement1 whether or not it has a parent.
         Arrangement result = new Arrangement(systemConfiguration.GenerateArrangementName(), systemConfiguration);
         if (parent != null)
         {
            // A non-null parent must be an ArrangementGroup; any other type throws
            // InvalidCastException here.
            ArrangementGroup arrangementGroup = (ArrangementGroup)parent;
            result.SetParent(arrangementGroup);
            arrangementGroup.AddSubGroup(result, followerGroup);
            systemConfiguration.AddArrangement1(result);
            systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(new Arrangement[] { result }, null, null, new ArrangementGroup[] { arrangementGroup }, false));
         }
         else
         {
            systemConfiguration.AddArrangement1(result);
            systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(new Arrangement[] { result }, null, null, null, true));
         }
         return result;
      }

      private void DeleteArrangementGroup(ITopologyElement element)
      {
         ArrangementGroup ag = element as ArrangementGroup;
         if (ag != null)
         {
            ArrangementGroup parent = (ArrangementGroup)ag.Parent;
            if (parent != null)
            {
               // The configuration removes the element and returns every element it deleted, and
               // those are reported as deleted. The group is then detached from its parent, which
               // is reported as affected.
               IEnumerable<IArrangementGroup> deletedElements = systemConfiguration.DeleteArrangement(ag);
               parent.RemoveSubGroup(ag);

               systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(null, deletedElements, null, new ArrangementGroup[] { parent }, false));
            }
            else
            {
               IEnumerable<IArrangementGroup> deletedElements = systemConfiguration.DeleteArrangement(ag);
               // A top-level element is not detached from any parent here; the configuration's
               // DeleteArrangement does all of the removal.
               systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(null, deletedElements, null, null, true));
            }
         }
      }

      private void DeleteArrangement(ITopologyElement element)
      {
         // Same flow as DeleteArrangementGroup, but it accepts only Arrangement instances;
         // anything else is silently ignored.
         Arrangement arrangement = element as Arrangement;
         if (arrangement != null)
         {
            ArrangementGroup parent = (ArrangementGroup)arrangement.Parent;
            if (parent != null)
            {
               IEnumerable<IArrangementGroup> deletedElements = systemConfiguration.DeleteArrangement(arrangement);
               parent.RemoveSubGroup(arrangement);

               systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(null, deletedElements, null, new ArrangementGroup[] { parent }, false));
            }
            else
            {
               IEnumerable<IArrangementGroup> deletedElements = systemConfiguration.DeleteArrangement(arrangement);
               systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(null, deletedElements, null, null, true));
            }
         }
      }

      private ITopologyElement CopyArrangementGroup(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
      {
         IArrangementGroup result = null;

         ArrangementGroup arrangement = element as ArrangementGroup;

         IArrangementGroup arrangementGroup = parent as IArrangementGroup;
         IArrangementGroup followerGroup = follower as IArrangementGroup;

         bool topLevelGroup = false;

         ICollection<IArrangementGroup> affected = new List<IArrangementGroup>();

         if (arrangement != null)
         {
            List<IArrangementGroup> newAgs = new List<IArrangementGroup>();

            string name = arrangement.Name;
            if (parent != null)
            {
               // The copy's name must be unique among the target's children. At the top level it
               // is checked against the top-level groups.
               name = GetName(arrangement, arrangementGroup.SubGroups, name, 0);
            }
            else
            {
               name = GetName(arrangement, systemConfiguration.GetTopLevelArrangementGroups(), name, 0);
            }

            result = new ArrangementGroup(name, arrangementGroup, systemConfiguration);
            // RecursiveCopy fills the new group with copies of the source's children before it is
            // attached, so the tree is complete when the event fires.
            RecursiveCopy(arrangement, (ArrangementGroup)result, newAgs);

            if (parent != null)
            {
               ((ArrangementGroup)arrangementGroup).AddSubGroup(result, followerGroup);
               affected.Add(arrangementGroup);
            }
            else
            {
               systemConfiguration.AddToArrangementRoots(result, followerGroup);
               topLevelGroup = true;
            }

            // The new top group is reported as created together with whatever RecursiveCopy
            // collected.
            newAgs.Add(result);
            systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(newAgs, null, null, affected, topLevelGroup));
         }

         return result;
      }

      /// <summary>
      /// Search target list for an element with the given name.
      /// If found, increase counter and call itself again with new name.
      /// </summary>
      /// <param name="arrangement">Arrangement originally to be copied.</param>
      /// <param name="list">List of items to search for possible name conflicts.</param>
      /// <param name="name">Actual name string.</param>
      /// <param name="i">Counter. No copy counter initially.</param>
      private string GetName(IArrangementGroup arrangement, IEnumerable<IArrangementGroup> list, string name, int i)
      {
         foreach (var itrArrangement in list)
         {
            // Only elements whose topology class name is "ArrangementGroup" or "Arrangement" count
            // as conflicts.
            if (itrArrangement.GetTopologyClass().Name.Equals("ArrangementGroup") || itrArrangement.GetTopologyClass().Name.Equals("Arrangement"))
            {
               if (name.Equals(itrArrangement.Name))
               {
                  if (i != 0)
                  {
                     // Example: copying "A" into a list holding "A" and "Copy of A". The first
                     // match gives "Copy of A" with i = 1. The recursion matches again, gives
                     // "Copy (1) of A" with i = 2, and the next recursion finds no match.
                     name = "Copy (" + i.ToString() + ") of " + arrangement.Name;
                  }
                  else
                  {
                     name = "Copy of " + arrangement.Name;
                  }
                  i++;

                  // The recursion rescans the whole list with the new candidate. The outer loop
                  // then goes on comparing its remaining items against the returned name.
                  name = GetName(arrangement, list, name, i);
               }
            }
         }
         return name;
      }

      private void RecursiveCopy(ArrangementGroup groupReference, IArrangementGroup groupCopy, List<IArrangementGroup> created)
      {
         foreach (var ag in groupReference.SubGroups)
         {
            Arrangement arrangement = ag as Arrangement;
            if (arrangement != null)
            {
               // A copied arrangement keeps its source name, because it lands in a fresh group
               // where there are no siblings to clash with.
               Arrangement arrangementCopy = new Arrangement(arrangement.Name, this.systemConfiguration);
               arrangementCopy.SetParent(groupCopy);
               ((ArrangementGroup)groupCopy).AddSubGroup(arrangementCopy);

               List<ISignalChainElement> sceList = new List<ISignalChainElement>();

               foreach (var port in arrangement.Ports)
               {
                  // The source's ports are cast to ISignalChainElement and handed to the copy's
                  // Add. Any port that does not implement that interface throws
                  // InvalidCastException.
                  sceList.Add((ISignalChainElement)port);
               }

               arrangementCopy.Add(sceList);
            }
            else
            {
               // Any child that is not an Arrangement is treated as an ArrangementGroup; other
               // IArrangementGroup types throw InvalidCastException.
               ArrangementGroup agRef = (ArrangementGroup)ag;

               ArrangementGroup agCopy = new ArrangementGroup(agRef.Name, groupCopy, this.systemConfiguration);
               // The nested group is filled before it is attached to its copied parent, mirroring
               // the top-level order in CopyArrangementGroup.
               RecursiveCopy(agRef, agCopy, created);
               ((ArrangementGroup)groupCopy).AddSubGroup(agCopy);
            }
            created.Add(ag);
         }
      }

      private ITopologyElement CopyArrangement(ITopologyElement element, ITopologyElement parent, ITopologyElement follower)
      {
         IArrangementGroup result = null;

         Arrangement arrangement = element as Arrangement;
         // A hard cast: a non-null parent that is not an IArrangementGroup throws here before any
         // work is done.
         IArrangementGroup parentGroup = (IArrangementGroup)parent;
         IArrangementGroup followerGroup = follower as IArrangementGroup;

         bool topLevelGroup = false;

         ICollection<IArrangementGroup> affected = new List<IArrangementGroup>();

         if (arrangement != null)
         {
            string name = arrangement.Name;
            if (parent != null)
            {
               name = GetName(arrangement, parentGroup.SubGroups, name, 0);
            }
            else
            {
               // At the top level, the copy's name is checked against every arrangement element in
               // the configuration, not just the roots.
               name = GetName(arrangement, systemConfiguration.GetAllArrangements(), name, 0);
            }

            result = new Arrangement(name, this.systemConfiguration);
            if (parent != null)
            {
               ((Arrangement)result).SetParent(parentGroup);
               ((ArrangementGroup)parentGroup).AddSubGroup(result, followerGroup);
               affected.Add(parentGroup);
            }
            else
            {
               systemConfiguration.AddToArrangementRoots(result, followerGroup);
               topLevelGroup = true;
            }
            List<ISignalChainElement> sceList = new List<ISignalChainElement>();
            foreach (var port in arrangement.Ports)
            {
               sceList.Add((ISignalChainElement)port);
            }
            ((Arrangement)result).Add(sceList);

            // A single event reports the new arrangement as created, plus the parent as affected
            // or the top-level flag.
            systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(new IArrangementGroup[] { result }, null, null, affected, topLevelGroup));
         }
         return result;
      }

      private void MoveArrangement(ITopologyElement element, ITopologyElement newParent, ITopologyElement follower)
      {
         IArrangementGroup arrangement = (IArrangementGroup)element;
         ArrangementGroup parent = (ArrangementGroup)newParent;
         ArrangementGroup actualParent = null;
         IArrangementGroup followerGroup = follower as IArrangementGroup;

         bool topLevelGroup = false;

         ICollection<IArrangementGroup> affected = new List<IArrangementGroup>();

         // The element is detached from its old location first; a top-level element is taken out
         // of the roots and marks the event as top-level.
         if (arrangement.Parent != null)
         {
            actualParent = (ArrangementGroup)arrangement.Parent;
            actualParent.RemoveSubGroup(arrangement);
            affected.Add(actualParent);
         }
         else
         {
            topLevelGroup = true;
            systemConfiguration.RemoveFromArrangementRoots(arrangement);
         }
      
         Arrangement arrangementObj = arrangement as Arrangement;
         if (arrangementObj != null)
         {
            // SetParent is called on the concrete type. Arrangement and ArrangementGroup each
            // expose their own SetParent, and the IArrangementGroup interface has none.
            arrangementObj.SetParent(parent);
         }
         else
         {
            ((ArrangementGroup)arrangement).SetParent(parent);
         }
         if (newParent != null)
         {
            // The new parent is listed as affected too. When the old and new parents are the same
            // group, it appears twice in the list.
            parent.AddSubGroup(arrangement, followerGroup);
            affected.Add(parent);
         }
         else
         {
            systemConfiguration.AddToArrangementRoots(arrangement, followerGroup);
            topLevelGroup = true;
         }
         // A move reports no created, deleted or renamed elements, only the affected parents and
         // the top-level flag.
         systemConfiguration.OnArrangementsChanged(new ArrangementsChangedEventArgs(null, null, null, affected, topLevelGroup));
      }

      /// <summary>
      /// Wraps the candidate name so its CompareName can serve as the List.Exists predicate in
      /// GetArrangementGroupName. The comparison is an exact, case-sensitive string equality.
      /// </summary>
      struct FindArrangementGroupName
      {
         string mName;

         internal FindArrangementGroupName(string name)
         {
            this.mName = name;
         }

         internal bool CompareName(IArrangementGroup arrangement)
         {
            return arrangement.Name == mName;
         }
      }
   }
}
