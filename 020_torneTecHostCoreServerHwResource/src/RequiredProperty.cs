namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Defines a required property. A required property is a pair of an actual value and
    /// a property name. Given a resource with the same property and value, it is considered compatible
    /// with the required property.
    /// </summary>
    public class RequiredProperty : MarshalByRefObject, ICoreSerialize, INamedValue, ICloneable
    {
        /// <summary>
        /// Requirement comparer used in this requirement.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FullFillOperator fullFillDelegate;

        /// <summary>
        /// The name of the property to match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// The value of the property to match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        /// <summary>
        /// Initializes a new instance of the RequiredProperty class using a key and a value
        /// </summary>
        /// <param name="key">The key of the property</param>
        /// <param name="value">The value of the property</param>
        public RequiredProperty(string key, object value)
        {
            this.Name = key;
            this.Value = value;
            // EqualsOrContains is the default so a plain value, a multivalue or a range in the
            // supply can all satisfy the requirement.
            this.fullFillDelegate = new FullFillOperator(RequiredProperty.EqualsOrContains);
        }

        /// <summary>
        /// Initializes a new instance of the RequiredProperty class using a key and a value.
        /// Also the comparer is provided.
        /// </summary>
        /// <param name="key">The key of the property</param>
        /// <param name="value">The value of the property</param>
        /// <param name="fullFillDelegate">The comparer to use.</param>
        public RequiredProperty(string key, object value, FullFillOperator fullFillDelegate)
        {
            this.Name = key;
            this.Value = value;
            this.fullFillDelegate = fullFillDelegate;
        }

        /// <summary>
        /// Initializes a new instance of the RequiredProperty class
        /// </summary>
        internal RequiredProperty() : this("defaultKey", "defaultValue")
        {  
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return this.name; }

            [DebuggerStepThrough]
            set { this.name = value; }
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        public object Value
        {
            [DebuggerStepThrough]
            get { return this.value; }

            [DebuggerStepThrough]
            set { this.value = value; }
        }

        /// <summary>
        /// Invokes the selected full fill operator.
        /// </summary>
        /// <param name="value">A value</param>
        /// <returns>The result of the comparison.</returns>
        public bool AcceptValue(object value)
        {
            // Arguments are passed as (offered value, required value), matching the operators'
            // (supply, demand) order.
            return this.fullFillDelegate(value, this.Value);
        }

        /// <summary>
        /// Creates an identical copy of the property.
        /// </summary>
        /// <returns>A copy of the property</returns>
        public virtual RequiredProperty Copy()
        {
            // Value is passed by reference, so the copy shares mutable values such as a
            // Multivalue.
            return new RequiredProperty(this.Name, this.Value, this.Comparison);
        }

        /// <summary>
        /// Returns a string representation.
        /// </summary>
        /// <returns>Property Name (operator) Property Value</returns>
        public override string ToString()
        {
            // A null comparison throws NullReferenceException here.
            return this.Name + " " + this.fullFillDelegate.Method.Name + " " + this.Value?.ToString();
        }

        /// <summary>
        /// Gets or sets the comparer used for the requirement.
        /// </summary>
        public FullFillOperator Comparison
        {
            get { return this.fullFillDelegate; }
            set { this.fullFillDelegate = value; }
        }

        /// <summary>
        /// Compares supply and demand and returns true, if supply is greater or equal
        /// demand.
        /// </summary>
        /// <param name="supply">The supply being checked</param>
        /// <param name="demand">The demand being checked against</param>
        /// <returns>True, if supply is greater or equal demand</returns>
        public static bool GreaterOrEqual(object supply, object demand)
        {
            if (supply == null || demand == null)
            {
                return false;
            }

            // Values that are not IConvertible never satisfy the requirement. Non-numeric strings
            // throw FormatException.
            if ((supply is IConvertible) && (demand is IConvertible))
            {
                double s = Convert.ToDouble(supply, CultureInfo.InvariantCulture);
                double d = Convert.ToDouble(demand, CultureInfo.InvariantCulture);
                return s >= d;
            }

            return false;
        }

        /// <summary>
        /// Compares supply and demand and returns true, if supply is less or equal
        /// demand.
        /// </summary>
        /// <param name="supply">The supply being checked</param>
        /// <param name="demand">The demand being checked against</param>
        /// <returns>True, if supply is less or equal demand</returns>
        public static bool LessOrEqual(object supply, object demand)
        {
            if ((supply == null) || (demand == null))
            {
                return false;
            }

            if ((supply is IConvertible) && (demand is IConvertible))
            {
                double s = Convert.ToDouble(supply, CultureInfo.InvariantCulture);
                double d = Convert.ToDouble(demand, CultureInfo.InvariantCulture);
                return s <= d;
            }

            return false;
        }

        /// <summary>
        /// Compares supply and demand and returns true, if supply contains
        /// demand or is equal demand. This method looks for two cases. The
        /// first case covers supply being a simple value that equals demand.
        /// The second case covers supply being a multivalue or NumericRange
        /// that contains demand. Therefore it doesn't matter whether supply
        /// contains a simple value or a multivalue or NumericRange.
        /// NumericRange - See the rule check in Check of <seealso cref="NumericRange.Check(double)"/>
        /// </summary>
        /// <param name="supply">The supply being checked</param>
        /// <param name="demand">The demand being checked against</param>
        /// <returns>True, if supply contains demand or is equal demand.</returns>
        public static bool EqualsOrContains(object supply, object demand)
        {
            if (supply == null)
            {
                throw new ArgumentNullException("supply");
            }

            // Plain equality comes first, so a supply equal to the demand matches even if it is a
            // collection.
            if (supply.Equals(demand))
            {
                return true;
            }

            // Any ICollection counts, not only Multivalue, so strings and arrays are searched too.
            // A string is not an ICollection, so it is compared only as a whole.
            if (supply is ICollection)
            {
                ICollection multival = supply as ICollection;
                foreach (object element in multival)
                {
                    // Null entries are skipped so they never match and never throw.
                    if (element == null)
                    {
                        continue;
                    }

                    if (element.Equals(demand))
                    {
                        return true;
                    }
                }
            }

            NumericRange range = supply as NumericRange;

            if (range != null)
            {
                // A range returns its Check result directly; a range is not an ICollection, so the
                // collection loop does not apply to it.
                return range.Check(demand);
            }

            return false;
        }

        /// <summary>
        /// Writes the content of the RequiredProperty to a then given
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
            // Only the method name is stored, so a comparison is restored only if it is a public
            // method of this type.
            node.Elements.Create("Comparison").Value = this.Comparison.Method.Name;
            node.Elements.Create("Value").Value = this.Value;
        }

        /// <summary>
        /// Reads the content of the RequiredProperty from a then given
        /// CoreSerializeNode.
        /// </summary>
        /// <param name="node">Node for reading. If null; an ArgumentNullException is thrown</param>
        public void Read(ICoreSerializeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            this.Name = node.Elements.Item("Name").Value.ToString();
            // The value is stored as read; its type depends on the node.
            this.Value = node.Elements.Item("Value").Value;

            try
            {
                string methodName = node.Elements.Item("Comparison").Value.ToString();
                // GetMethod finds only public methods; a name it cannot find gives null, and
                // CreateDelegate then throws.
                System.Reflection.MethodInfo deserializedMethod = this.GetType().GetMethod(methodName);
                Delegate deserializedDelegate = Delegate.CreateDelegate(typeof(FullFillOperator), deserializedMethod);
                this.fullFillDelegate = deserializedDelegate as FullFillOperator;
            }
            catch (Exception ex)
            {
                // Name and Value have already been replaced when this is thrown, so the property
                // is left partly read.
                throw new Exception("Deserialization of fullFillOperator failed", ex);
            }
        }

        /// <summary>
        /// This method calls the copy implementation and returns the copy.
        /// </summary>
        /// <returns>A copy of the property</returns>
        public virtual object Clone()
        {
            // Returns the same shallow copy as Copy.
            return this.Copy();
        }
    }
}
