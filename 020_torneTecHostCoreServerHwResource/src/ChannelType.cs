namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Specifies the properties of an abstract input or output channel.
    /// </summary>
    public class ChannelType
    {
        /// <summary>
        /// A collection containing a list of additional properties
        /// describing the channel type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICollection<INamedValue> properties;

        /// <summary>
        /// Initializes a new instance of the ChannelType class
        /// </summary>
        public ChannelType()
        {
            this.properties = new List<INamedValue>();
        }

        /// <summary>
        /// Gets the name of the channel type.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return (string)this.GetPropertyValue("Type"); }
        }

        /// <summary>
        /// Gets a collection containing the properties defining
        /// the channel type.
        /// </summary>
        public ICollection<INamedValue> Properties
        {
            [DebuggerStepThrough]
            get { return this.properties; }
        }

        /// <summary>
        /// Gets a named property of the resource.
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <returns>The property or null if no property with the given name
        /// exists.</returns>
        public INamedValue GetProperty(string name)
        {
            foreach (INamedValue prop in this.Properties)
            {
                if (prop.Name == name)
                {
                    return prop;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a property to the resource.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The property's value.</param>
        public void AddProperty(string name, object value)
        {
            NamedValue prop = new NamedValue(name, value);
            // Adds without checking for an existing name; use SetProperty to replace a value.
            this.properties.Add(prop);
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
                this.AddProperty(name, value);
            }
            else
            {
                property.Value = value;
            }
        }

        /// <summary>
        /// Simple method for creating a multivalue.
        /// Example:
        /// <code>
        /// ChannelType type = new ChannelType();
        /// type.AddMultivalueProperty("State", "ON", "OFF", "UNKNOWN");
        /// </code>
        /// </summary>
        /// <param name="name">The name of the multivalue property</param>
        /// <param name="values">The possible values of the multivalue</param>
        [DebuggerStepThrough]
        public void AddMultivalueProperty(string name, params object[] values)
        {
            Multivalue value = new Multivalue(values);
            this.AddProperty(name, value);
        }

        /// <summary>
        /// Adds multivalue properties to the type.
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <param name="minValue">The minimum value of the range</param>
        /// <param name="maxValue">The maximum value of the range</param>
        /// <param name="resolution">The required resolution</param>
        public void AddMultivalueProperty(string name, double minValue, double maxValue, double resolution)
        {
            // Despite the name, this stores a NumericRange, which EqualsOrContains matches through
            // Check.
            NumericRange range = new NumericRange(minValue, maxValue, resolution);
            this.AddProperty(name, range);
        }

        /// <summary>
        /// Gets the value of the named property.
        /// </summary>
        /// <param name="name">The property's name</param>
        /// <returns>The value of the property or null if no property with the
        /// given name exists.</returns>
        [DebuggerStepThrough]
        public object GetPropertyValue(string name)
        {
            foreach (INamedValue prop in this.Properties)
            {
                if (prop.Name == name)
                {
                    return prop.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks, whether the channel type contains properties with
        /// a given prefix.
        /// </summary>
        /// <param name="groupPrefix">The prefix of the properties</param>
        /// <returns>True, if any property with the given prefix exists, false otherwise.</returns>
        public bool SupportsProperties(string groupPrefix)
        {
            foreach (INamedValue prop in this.properties)
            {
                // The comparison is ordinal or culture-sensitive as StartsWith(string) decides; a
                // property with a null Name throws here.
                if (prop.Name.StartsWith(groupPrefix))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Create an instance of the channel type.
        /// </summary>
        /// <param name="name">The instance name</param>
        /// <returns>The instance.</returns>
        public virtual AtomicResource CreateInstance(string name)
        { 
            AtomicResource instance = new AtomicResource(name);

            // Values are copied by reference, so instances share the same Multivalue and
            // NumericRange objects as the type.
            foreach (INamedValue property in this.Properties)
            {
                instance.AddProperty(property.Name, property.Value);
            }

            return instance;
        } 

        /// <summary>
        /// A string representation
        /// </summary>
        /// <returns>The name of the type</returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
