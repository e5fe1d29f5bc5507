namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// A hierarchical resource that doesn't refer to one specific instance.
    /// </summary>
    public class AtomicResource : MarshalByRefObject
    {
        /// <summary>
        /// The name of the resource
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// Public Resource Identifier, if given, identifies this resource within the whole resource
        /// management system. Each id may only be used once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        /// <summary>
        /// Additional properties of the resource.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<INamedValue> properties;

        /// <summary>
        /// A link to the containing resource.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ResourceProvider parent;

        /// <summary>
        /// Initializes a new instance of the AtomicResource class
        /// </summary>
        /// <param name="name">The name of the resource</param>
        public AtomicResource(string name)
        {
            this.properties = new List<INamedValue>();
            this.name = name;
        }

        /// <summary>
        /// Gets or sets a link to the containing resource.
        /// </summary>
        public ResourceProvider Parent
        {
            [DebuggerStepThrough]
            get { return this.parent; }

            [DebuggerStepThrough]
            set { this.parent = value; }
        }

        /// <summary>
        /// Gets a collection containing the resource's properties.
        /// </summary>
        public ICollection<INamedValue> Properties
        {
            [DebuggerStepThrough]
            get { return this.properties; }
        }

        /// <summary>
        /// Gets the resource's type
        /// </summary>
        public string Type
        {
            [DebuggerStepThrough]
            get { return (string)this.GetPropertyValue("Type"); }
        }

        /// <summary>
        /// Gets the atomic resource's index in its parent
        /// </summary>
        public int Index
        {
            get
            {
                if (this.parent == null)
                {
                    // A resource without a parent reports index 0, the same as the first child of
                    // a parent.
                    return 0;
                }

                // Returns -1 if the parent does not list this resource.
                return this.Parent.AtomicResources.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets the Atomic Resource's name.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return this.name; }

            [DebuggerStepThrough]
            set { this.name = value; }
        }

        /// <summary>
        /// Gets the full path description of the atomic resource.
        /// Paths are set automatically when the resource is added to the hierarchical
        /// resource list.
        /// </summary>
        public string Path
        {
            [DebuggerStepThrough]
            get
            {
                if (this.parent == null)
                {
                    return this.name;
                }

                // Paths are built on every call from the parent chain, so renaming a parent
                // changes every child's Path and default Id.
                return this.parent.Path + "/" + this.name;
            }
        }

        /// <summary>
        /// Gets / sets the unique public Id to be used
        /// </summary>
        public string Id
        {
            [DebuggerStepThrough]
            get
            {
                // Without an explicit Id the Path is used, so the Id changes whenever the resource
                // is moved or renamed.
                if (string.IsNullOrEmpty(this.id))
                {
                    return this.Path;
                }

                return this.id;
            }

            set { this.id = value; }
        }

        /// <summary>
        /// Gets a named property of the resource.
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <returns>The property or null if no property with the given name
        /// exists.</returns>
        public INamedValue GetProperty(string name)
        {
            foreach (INamedValue currentProperty in this.Properties)
            {
                if (currentProperty.Name == name)
                {
                    return currentProperty;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the value of the named property.
        /// </summary>
        /// <param name="name">The property's name</param>
        /// <returns>The value of the property or null if no property with the
        /// given name exists.</returns>
        public object GetPropertyValue(string name)
        {
            foreach (INamedValue prop in this.properties)
            {
                if (prop.Name == name)
                {
                    return prop.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Associates a property with a value.
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <param name="value">The value of the property</param>
        public void AddProperty(string name, object value)
        {
            // Never replaces an existing entry, so a second property with the same name is added.
            // Lookups return only the first one.
            this.properties.Add(new NamedValue(name, value));
        }

        /// <summary>
        /// Sets the value of the named property.
        /// </summary>
        /// <param name="name">The property's name</param>
        /// <param name="value">The value of the property</param>
        public void SetProperty(string name, object value)
        {
            INamedValue property = this.GetProperty(name);
            if (property == null)
            {
                // Updates the first matching property in place, or appends one when none exists.
                this.AddProperty(name, value);
            }
            else
            {
                property.Value = value;
            }
        }

        /// <summary>
        /// Returns a string representation.
        /// </summary>
        /// <returns>Name (ResourceType)</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", this.name, this.Type);
        }
    }
}
