using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace torneTec.HostCoreServer.HwResourceManagement
{
    /// <summary>
    /// ResourceProvider is a component offering AtomicResources and sub components.
    /// </summary>
    [DebuggerDisplay("{Id}: {atomicResources.Count} direct atomics, {subunits.Count} sub units")]
    public class ResourceProvider : MarshalByRefObject
	{
		/// <summary>
		/// list of contained sub units
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<ResourceProvider> subunits;
		/// <summary>
		/// list of contained AtomicResources
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<AtomicResource> atomicResources;
		/// <summary>
		/// List of properties of the resource provider
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<INamedValue> properties;
		/// <summary>
		/// reference to the ResourceProvider object which contains this one
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ResourceProvider parent;
		/// <summary>
		/// the local name of the object
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string name;
		/// <summary>
		/// optional identification, useful to access esp. AtomicResources
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string id;

		/// <summary>
		/// Constructor of ResourceProvider
		/// </summary>
		/// <param name="name"></param>
		public ResourceProvider(string name)
		{
			subunits = new List<ResourceProvider>();
			atomicResources = new List<AtomicResource>();
			this.name = name;
			properties = new List<INamedValue>();
		}

		/// <summary>/
		/// Gets or sets the name of the ResourceProvider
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
				// Path joins names from the root down with "/", for example "Rack/Slot1/Board".
				return parent.Path + "/" + name; 
			}
        }

		/// <summary>
		/// gets or sets the id of the ResourceProvider
		/// </summary>
		public string Id
		{
			[DebuggerStepThrough]
			get
            {
                // Without an explicit id the path is used, so an unnamed provider's id changes
                // when it or an ancestor is renamed or moved.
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
		/// gets or sets the parent of this ResourceProvider
		/// </summary>
		public ResourceProvider Parent
        {
			[DebuggerStepThrough]
			get { return parent; }
			[DebuggerStepThrough]
			set{ parent = value; }
        }

		/// <summary>
		/// Gets the list of included sub units
		/// </summary>
		public IList<ResourceProvider> Subunits
        {
			[DebuggerStepThrough]
            get { return subunits; }
        }

		/// <summary>
		/// Gets the list of included atomic resources
		/// </summary>
		public IList<AtomicResource> AtomicResources
        {
			[DebuggerStepThrough]
            get { return atomicResources; }
        }


        /// <summary>
        /// return the aggregated list of atomic resources
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public ICollection<AtomicResource> DeepAtomicResources
        {
            get
            {
                // A new list is built on every call, so changes to it do not alter the tree; atoms
                // of this level come before those of sub units, depth first.
                List<AtomicResource> retVal = new List<AtomicResource>(AtomicResources);
                foreach (var subProvider in Subunits)
                {
                    retVal.AddRange(subProvider.DeepAtomicResources);
                }

                return retVal;
            }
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
                // Returns -1 when the parent's list does not contain this unit.
                return Parent.subunits.IndexOf(this);
            }
        }

		/// <summary>
		/// Gets the list of properties
		/// </summary>
		public ICollection<INamedValue> Properties
        {
			[DebuggerStepThrough]
            get { return properties; }
        }

        /// <summary>
        /// Gets the value of a property with a given name
        /// </summary>
        /// <param name="name">name of the property</param>
        /// <returns>value of the property</returns>
        public object GetPropertyValue(string name)
        {
            foreach (INamedValue item in Properties)
            {
                if (item.Name == name)
                {
                    return item.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a new property to the ResourceProvider
        /// </summary>
        /// <param name="name">name of the new property</param>
        /// <param name="value">value of the new property</param>
        public void AddProperty(string name, object value)
        {
            properties.Add(new NamedValue(name, value));
        }

		/// <summary>
		/// Add a ResourceProvider to ResourceProvider
		/// Sets the subunits's parent to this
		/// </summary>
		/// <param name="subunit"></param>
		public void AddSubunit(ResourceProvider subunit)
		{
			// The parent is set without checking for an existing one, so a unit added twice
			// appears in both lists but points only to the last parent.
			subunit.Parent = this;
			Subunits.Add(subunit);
		}

		/// <summary>
		/// Add a AtomicResource
		/// Sets the resource's parent to this
		/// </summary>
		/// <param name="resource"></param>
		public void AddAtomicResource(AtomicResource resource)
		{
			resource.Parent = this;
			AtomicResources.Add(resource);
		}

		/// <summary>
		/// Find an AtomicResource with the given id and optionally search in sub units.
		/// </summary>
		/// <param name="id">The id of the AtomicResource to find</param>
		/// <param name="recursive">Also search in sub units recursive</param>
		/// <returns>The found AtomicResource or null</returns>
		public AtomicResource FindAtomic(string id, bool recursive)
		{
            // Direct atoms are searched before any sub unit, so with duplicate ids the shallowest
            // match wins.
            foreach (var item in AtomicResources)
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
            foreach (var item in Subunits)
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
		/// Find a ResourceProvider with the given id and optionally search in sub units.
		/// </summary>
		/// <param name="id">The id of the ResourceProvider to find</param>
		/// <param name="recursive">Also search in sub units recursive</param>
		/// <returns>The found ResourceProvider or null</returns>
		public ResourceProvider FindSubunit(string id, bool recursive)
        {
			// All direct sub units are compared before descending, giving a breadth-first
			// preference at each level.
			foreach (var subunit in Subunits)
            {
				if (subunit.Id == id)
				{
					return subunit;
				}
            }
			if (!recursive)
			{
				return null;
			}
			foreach (var subunit in Subunits)
            {
				var nextLevel = subunit.FindSubunit(id, recursive);
				if (nextLevel != null)
				{
					return nextLevel;
				}
            }
			return null;
		}
	}
}
