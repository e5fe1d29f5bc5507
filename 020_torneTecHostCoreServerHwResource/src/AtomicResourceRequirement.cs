namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// An atomic resource requirement is an element of the resource requirement tree. It
    /// cannot contain any sub-elements and defines the indivisible requirements for a
    /// hardware element. Additional properties can be set to further define the requirement.
    /// For a multivalue property at least one value passed to AtomicResourceRequirement.AddProvidedProperty
    /// has to be contained in the list. For a named range, the provided value has to
    /// be a member of the range.
    /// </summary>
    public class AtomicResourceRequirement : MarshalByRefObject, ICoreSerialize
    {
        /// <summary>
        /// An arbitrary name for the requirement
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// Public Resource Requirement Identifier, if given, identifies this 
        /// resource requirement within the whole resource management system. 
        /// Each id may only be used once. Ids must not contain ?, *, /, \, :, | or ",
        /// since all of these are are used for Model Libraries in MLS.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        /// <summary>
        /// A list of all required properties
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<RequiredProperty> requiredProperties;

        /// <summary>
        /// Reference to the containing resource provider resource requirement
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ResourceRequirement parent;

        /// <summary>
        /// Initializes a new instance of the AtomicResourceRequirement class using
        /// a name.
        /// </summary>
        /// <param name="name">A name for the requirement</param>
        public AtomicResourceRequirement(string name)
        {
            // A null name is accepted; Path then uses an empty segment.
            this.name = name;
            this.requiredProperties = new List<RequiredProperty>();
        }

        /// <summary>
        /// Initializes a new instance of the AtomicResourceRequirement class.
        /// </summary>
        internal AtomicResourceRequirement() : this("defaultName")
        {
        }

        /// <summary>
        /// Gets the name of the requirement.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return this.name; }

            [DebuggerStepThrough]
            set { this.name = value; }
        }

        /// <summary>
        /// Gets the full path description of the atomic resource requirement.
        /// Paths are set automatically when the requirement is added to the hierarchical
        /// requirement list.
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
                else
                {
                    // Computed on every read, so the Path follows later renames of this
                    // requirement or its parents.
                    return this.parent.Path + "/" + this.name;
                }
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
                // A null or empty explicit Id falls back to Path, so Write always stores a
                // non-empty Id once a name exists.
                if (string.IsNullOrEmpty(this.id))
                {
                    return this.Path;
                }
                else
                {
                    return this.id;
                }
            }

            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets a link to the containing resource.
        /// </summary>
        public ResourceRequirement Parent
        {
            [DebuggerStepThrough]
            get { return this.parent; }

            [DebuggerStepThrough]
            set { this.parent = value; }
        }

        /// <summary>
        /// Gets a collection containing the resource requirements' properties.
        /// </summary>
        public ICollection<RequiredProperty> RequiredProperties
        {
            [DebuggerStepThrough]
            get { return this.requiredProperties; }
        }

        /// <summary>
        /// The required type of the resource, derived from the TYPE property.
        /// </summary>
        public string Type
        {
            [DebuggerStepThrough]
            get
            {
                object type = this.GetPropertyValue("Type");
                if (type == null)
                {
                    return null;
                }

                // Unlike AtomicResource.Type, any value type is accepted and converted through
                // ToString; a Multivalue gives its comma-joined list.
                return type.ToString();
            }
        }

        /// <summary>
        /// Adds a name/value pair to the required property set.
        /// The comparison will be done with
        /// <see cref="RequiredProperty.EqualsOrContains"/>.
        /// </summary>
        /// <param name="name">A property name</param>
        /// <param name="value">A property value</param>
        public void AddProperty(string name, object value)
        {
            // Uses the default comparison, which accepts a supply that equals the value or
            // contains it.
            this.AddProperty(name, value, new FullFillOperator(RequiredProperty.EqualsOrContains));
        }

        /// <summary>
        /// Adds a required property to the collection of required properties.
        /// </summary>
        /// <param name="prop">A required property</param>
        public void AddProperty(RequiredProperty prop)
        {
            this.requiredProperties.Add(prop);
        }

        /// <summary>
        /// Adds a name/value pair to the required property set. The comparison
        /// will be done with <see cref="FullFillOperator"/>.
        /// </summary>
        /// <param name="name">A property name</param>
        /// <param name="value">A property value</param>
        /// <param name="comparison">The delegate used for comparison</param>
        public void AddProperty(string name, object value, FullFillOperator comparison)
        {
            // Duplicate names are not rejected; GetProperty and Type see only the first match.
            RequiredProperty property = new RequiredProperty(name, value);
            property.Comparison = comparison;
            this.requiredProperties.Add(property);
        }

        /// <summary>
        /// Gets a named property of the requirement.
        /// Do not use the returned value to modify the property!
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <returns>The property or null if no property with the given name
        /// exists.</returns>
        public RequiredProperty GetProperty(string name)
        {
            foreach (RequiredProperty currentProperty in this.RequiredProperties)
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
        /// Do not use the returned value to modify the property!
        /// </summary>
        /// <param name="name">The property's name</param>
        /// <returns>The value of the property or null if no property with the
        /// given name exists.</returns>
        public object GetPropertyValue(string name)
        {
            foreach (RequiredProperty currentProperty in this.RequiredProperties)
            {
                if (currentProperty.Name == name)
                {
                    return currentProperty.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates an identical copy of the atomic resource requirement.
        /// </summary>
        /// <returns>A copy of the requirement</returns>
        public virtual AtomicResourceRequirement Copy()
        {
            // The copy gets only the name and properties. Parent and the explicit Id are not
            // copied, so the copy's Id becomes its own Path.
            AtomicResourceRequirement copy = new AtomicResourceRequirement(this.name);

            foreach (RequiredProperty property in this.RequiredProperties)
            {
                // Property copies share their Value objects with this requirement, since
                // RequiredProperty.Copy passes the reference.
                copy.AddProperty(property.Copy());
            }

            return copy;
        }

        /// <summary>
        /// Simple check of constraints concering this requirement only.
        /// Redirects to its parent.
        /// </summary>
        /// <param name="mapping">The mapping, for which constraints should be checked</param>
        /// <returns>True if all constraints are respected</returns>
        public bool AreConstraintsRespected(ResourceManager mapping)
        {
            // A requirement without a parent has no group constraints and always passes.
            if (this.Parent == null)
            {
                return true;
            }

            return this.Parent.AreConstraintsRespected(mapping);
        }

        /// <summary>
        /// Returns a string representation.
        /// </summary>
        /// <returns>Returns the Id formatted as string.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", this.Id);
        }

        /// <summary>
        /// Writes the content of the AtomicResourceRequirement to a then given
        /// CoreSerializeNode.
        /// </summary>
        /// <param name="node">Node for serialization. If null; an ArgumentNullException is thrown</param>
        public void Write(ICoreSerializeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            node.Elements.Create("Name").Value = this.Name;
            // The Id written here is the effective Id, so a fallback Path is saved as if it were
            // an explicit Id.
            node.Elements.Create("Id").Value = this.Id;

            foreach (RequiredProperty item in this.RequiredProperties)
            {
                ICoreSerializeNode reqRes = node.Nodes.Create("RequiredProperty");
                item.Write(reqRes);
            }
        }

        /// <summary>
        /// Reads the content of the AtomicResourceRequirement from a then given
        /// CoreSerializeNode.
        /// </summary>
        /// <param name="node">Node for reading. If null; an ArgumentNullException is thrown</param>
        public void Read(ICoreSerializeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Throws NullReferenceException when a stored element value is null.
            this.Name = node.Elements.Item("Name").Value.ToString();

            this.Id = node.Elements.Item("Id").Value.ToString();

            // Every child node is taken as a RequiredProperty. Properties are added to any already
            // present, so reading twice duplicates them.
            foreach (ICoreSerializeNode rProp in node.Nodes)
            {
                // The parameterless constructor sets the default comparison; Read then replaces
                // it.
                RequiredProperty rp = new RequiredProperty();
                rp.Read(rProp);
                this.requiredProperties.Add(rp);
            }
        }
    }
}
