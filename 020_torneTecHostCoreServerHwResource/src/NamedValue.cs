namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Provides a value combined with a name.
    /// </summary>
    public class NamedValue : MarshalByRefObject, INamedValue
    {
        /// <summary>
        /// The name of the value
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// The value
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        /// <summary>
        /// Initializes a new instance of the NamedValue class.
        /// </summary>
        /// <param name="name">The name of the value</param>
        /// <param name="value">The value</param>
        public NamedValue(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets the name of the value
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return this.name; }

            [DebuggerStepThrough]
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public object Value
        {
            [DebuggerStepThrough]
            get { return this.value; }

            [DebuggerStepThrough]
            set { this.value = value; }
        }

        /// <summary>
        /// A string representation.
        /// </summary>
        /// <returns>Name: Value.ToString()</returns>
        public override string ToString()
        {
            // A null Value throws NullReferenceException here.
            return this.Name + ": " + this.value.ToString();
        }
    }
}
