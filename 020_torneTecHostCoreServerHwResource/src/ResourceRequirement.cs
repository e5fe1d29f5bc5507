using System;
using torneTec.HostCoreServer;
using System.Collections.Generic;
using System.Diagnostics;

namespace torneTec.HostCoreServer.HwResourceManagement
{
	/// <summary>
	/// ResourceRequirement is a component demanding AtomicResourceRequirements 
	/// </summary>
	public class ResourceRequirement : MarshalByRefObject, ICoreSerialize
	{
		/// <summary>
		/// list of containted sub levels
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<ResourceRequirement> subgroups;
		/// <summary>
		/// list of containted AtomicResourceRequirements
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<AtomicResourceRequirement> atomicRRs;
		/// <summary>
		/// reference to the ResourceRequirement which contains this one
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ResourceRequirement parent;
		/// <summary>
		/// the local name of the object
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string name;
		/// <summary>
		/// optional identification, useful to access esp. AtomicResourceRequirements
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string id;
		/// <summary>
		/// List of constraints related to this requirement
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<MappingConstraint> mappingConstraints;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The name of the resource requirement</param>
		public ResourceRequirement(string name)
		{
			subgroups = new List<ResourceRequirement>();
			atomicRRs = new List<AtomicResourceRequirement>();
			mappingConstraints = new List<MappingConstraint>();
			this.name = name;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		internal ResourceRequirement() : this("defaultID")
        {

        }

		/// <summary>/
		/// Gets or sets the name of the ResourceRequirement
		/// </summary>  
		public string Name
        {
			[DebuggerStepThrough]
            get { return name; }
			[DebuggerStepThrough]
			set { name = value; }
        }

		/// <summary>
		/// Gets the unique path of the component
		/// </summary>
		public string Path
        {
			[DebuggerStepThrough]
			get 
			{ 
				if (parent == null)
				{
					return name;
				}
				return parent.Path + "/" + name; 
			}
        }

        /// <summary>
        /// gets or sets the id of the ResourceRequirement
        /// </summary>
        public string Id
        {
            [DebuggerStepThrough]
            get
            {
                // Without an explicit id the path is used, so an id derived this way changes when
                // the requirement or an ancestor is renamed or moved.
                if (string.IsNullOrEmpty(id))
                {
                    return Path;
                }
                return id;
            }
            set
            {
                id = value;
            }
        }

		/// <summary>
		/// gets or sets the parent of this ResourceRequirement
		/// </summary>
		public ResourceRequirement Parent
        {
			[DebuggerStepThrough]
			get { return parent; }
			[DebuggerStepThrough]
			set{ parent = value; }
        }

		/// <summary>
		/// Gets the list of included subgroups
		/// </summary>
		public IList<ResourceRequirement> Subgroups
        {
			[DebuggerStepThrough]
            get { return subgroups; }
        }

		/// <summary>
		/// Gets the list of included sub atomic resource requirements
		/// </summary>
		public IList<AtomicResourceRequirement> Atomics
        {
			[DebuggerStepThrough]
            get { return atomicRRs; }
        }

        /// <summary>
        /// get all AtomicRRs of a ResourceRequirement
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public IList<AtomicResourceRequirement> DeepAtoms
        {
            get
            {
                var retVal = new List<AtomicResourceRequirement>();
                retVal.AddRange(Atomics);
                foreach (var subRR in Subgroups)
                {
                    retVal.AddRange(subRR.DeepAtoms);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the list of constraints
        /// </summary>
        public ICollection<MappingConstraint> Constraints
        {
            [DebuggerStepThrough]
            // return as read only, modification only with AddConstraint()
            get { return mappingConstraints.AsReadOnly(); }
        }

        /// <summary>
        /// gets the index in the parents sub unit list
        /// </summary>
        public int Index
        {
            get
            {
                if (Parent == null)
                {
                    return 0;
                }
                return Parent.subgroups.IndexOf(this);
            }
        }

		/// <summary>
		/// create a deep copy of a ResourceRequirement object
		/// </summary>
		/// <returns></returns>
		public ResourceRequirement DeepCopy()
		{
			// The explicit id is not carried over, so the copy's id falls back to its path.
			ResourceRequirement retVal = new ResourceRequirement(Name);

			// Constraint delegates are shared between copy and original, not duplicated.
			foreach (var item in mappingConstraints)
			{
				retVal.AddConstraint(item);
			}
			foreach (var item in Atomics)
			{
				retVal.AddAtomicResourceRequirement(item.Copy());
			}
			foreach (var item in Subgroups)
			{
				retVal.AddSubgroup(item.DeepCopy());
			}
			return retVal;
		}

        /// <summary>
        /// Adds a constraint on this requirement hierarchy
        /// </summary>
        /// <param name="constraint">the constraint for this hierarchy level</param>
        public void AddConstraint(MappingConstraint constraint)
        {
			mappingConstraints.Add(constraint);
        }

        /// <summary>
        /// Check if all constraints are matching on the current level and all levels above.
        /// </summary>
        /// <param name="mapping">the ResourceMapping object</param>
        /// <returns>weather all constraints are acceptable</returns>
        public bool AreConstraintsRespected(ResourceManager mapping)
        {
            // Constraints of this level are checked first, then each ancestor's in turn up to the
            // root; the first failing constraint stops the walk.
            foreach (MappingConstraint item in mappingConstraints)
            {
                if (!item(this, mapping))
                {
                    return false ;
                }
            }
            if (Parent != null)
            {
                return Parent.AreConstraintsRespected(mapping);
            }
            return true;
        }

		/// <summary>
		/// Add a ResourceRequirement as subgroup
		/// </summary>
		/// <param name="subgroup"></param>
		public void AddSubgroup(ResourceRequirement subgroup)
        {
            // A child may belong to one parent only; it must be removed from its old parent before
            // being added elsewhere.
            if (subgroup.Parent != null)
            {
                throw new System.InvalidOperationException("Element has already a parent.");
            }
			subgroup.Parent = this;
            Subgroups.Add(subgroup);
        }

		/// <summary>
		/// Add an AtomicResourceRequirement to ResourceRequirement
		/// </summary>
		/// <param name="requirement"></param>
		public void AddAtomicResourceRequirement(AtomicResourceRequirement requirement)
        {
            if (requirement.Parent != null)
            {
                throw new System.InvalidOperationException("Element has already a parent.");
            }
			requirement.Parent = this;
            Atomics.Add(requirement);
        }

        /// <summary>
        /// Remove child AtomicResourceRequirement
        /// </summary>
        /// <param name="requirement">to remove</param>
        /// <returns>true if found and removed</returns>
        public bool Remove(AtomicResourceRequirement requirement)
        {
            if (Atomics.Remove(requirement))
            {
                // The parent link is cleared so the element can be added to another group
                // afterwards.
                requirement.Parent = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove child ResourceRequirement
        /// </summary>
        /// <param name="subgroup">to remove</param>
        /// <returns>true if found and removed</returns>
        public bool Remove(ResourceRequirement subgroup)
        {
            if (Subgroups.Remove(subgroup))
            {
                subgroup.Parent = null;
                return true;
            }
            return false;
        }

		/// <summary>
		/// Find an AtomicResourceRequirement with the given id and optionally search in sub groups
		/// </summary>
		/// <param name="id">The id of the AtomicResourceRequirement to find</param>
		/// <param name="recursive">Also search in sub groups recursive</param>
		/// <returns>The found AtomicResourceRequirement or null</returns>
		public AtomicResourceRequirement FindAtomic(string id, bool recursive)
		{
            // Direct atoms are searched before sub groups, so with duplicate ids the shallowest
            // match wins.
            foreach (var item in Atomics)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            if (!recursive)
            {
                return null;
            }
            foreach (var item in Subgroups)
            {
                var child = item.FindAtomic(id, recursive);
                if (child != null)
                {
                    return child;
                }
            }
			return null;
        }

        /// <summary>
        /// returns a string representation of the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                "{0} has {1} direct atomics and {2} sub groups.", Id, atomicRRs.Count, Subgroups.Count);
        }

        /// <summary>
        /// write the ResourceRequirement to the node
        /// </summary>
        /// <param name="node"></param>
        public void Write(ICoreSerializeNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }
            node.Elements.Create("Name").Value = Name;

            // Subgroups are written before atoms; Read accepts either order because it dispatches
            // on the node name.
            foreach (var item in Subgroups)
            {
                var child = node.Nodes.Create("SubGroup");
                item.Write(child);
            }
            foreach (var item in Atomics)
            {
                var child = node.Nodes.Create("AtomicRequirement");
                item.Write(child);
            }
        }

        /// <summary>
        /// read a ResourceRequirement from a node
        /// </summary>
        /// <param name="node"></param>
        public void Read(ICoreSerializeNode node)
        {
            if (node == null) { throw new ArgumentNullException("node"); }
            // Only the name is restored; the explicit id and constraints are not written by Write
            // and so are not read back.
            name = node.Elements.Item("Name").Value.ToString();

            // Child nodes with other names are ignored; children are appended to existing ones, so
            // reading into a filled instance adds to it.
            foreach (var item in node.Nodes)
            {
                if (item.Name == "SubGroup")
                {
                    // The parameterless constructor sets a placeholder name that child.Read
                    // replaces from the node.
                    var child = new ResourceRequirement();
                    child.Read(item);
                    AddSubgroup(child);
                }
                else if (item.Name == "AtomicRequirement")
                {
                    var child = new AtomicResourceRequirement();
                    child.Read(item);
                    AddAtomicResourceRequirement(child);
                }
            }
        }
    }
}
