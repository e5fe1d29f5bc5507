namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Collections;
    using System.Text;

    /// <summary>
    /// Represents a multivalue for usage in required properties. The values
    /// contained within this multivalue are treated logically combined
    /// with an OR operator.
    /// </summary>
    public class Multivalue : MarshalByRefObject, ICollection
    {
        /// <summary>
        /// An array containing the possible values.
        /// </summary>
        private object[] entries;

        /// <summary>
        /// Initializes a new instance of the Multivalue class using an array to specify
        /// its entries.
        /// </summary>
        /// <param name="entries">An array containing the values</param>
        public Multivalue(params object[] entries)
        {
            // The caller's array is kept as passed, so later changes to it show up in this
            // multivalue. A null array makes every member throw.
            this.entries = entries;
        }

        /// <summary>
        /// Create a string representation.
        /// </summary>
        /// <returns>A string containing all the possible values</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // An empty multivalue prints as an empty string rather than an empty list.
            if (this.entries.Length == 0)
            {
                return string.Empty;
            }

            // Writing the first entry outside the loop puts separators only between entries; with
            // ["ON","OFF"] the result is "ON, OFF".
            builder.Append(this.entries[0]);

            for (int i = 1; i < this.entries.Length; i++)
            {
                builder.Append(", ");
                builder.Append(this.entries[i]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Copies the collection to an array.
        /// </summary>
        /// <param name="array">An array containing the collection</param>
        /// <param name="index">The index of the collection array to start with</param>
        public void CopyTo(Array array, int index)
        {
            // Throws the usual Array.CopyTo exceptions when the target is too small or of an
            // incompatible type.
            this.entries.CopyTo(array, index);
        }

        /// <summary>
        /// The number of values contained within the multivalue.
        /// </summary>
        public int Count
        {
            get { return this.entries.Length; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the multivalue is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return this.entries.IsSynchronized; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the multivalue.
        /// </summary>
        public object SyncRoot
        {
            get { return this.entries.SyncRoot; }
        }

        /// <summary>
        /// Gets an enumerator capable of iterating over all the possible values in the multivalue
        /// object.
        /// </summary>
        /// <returns>An enumerator object for iterating over the value list</returns>
        public IEnumerator GetEnumerator()
        {
            return this.entries.GetEnumerator();
        }
    }
}
