namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// This class implements a one-to-one mapping among two
    /// element sequences.
    /// </summary>
    /// <typeparam name="TLeftKey">The type of the left key</typeparam>
    /// <typeparam name="TRightKey">The type of the right key</typeparam>
    [DebuggerDisplay("{typeof(TLeftKey).Name} to {typeof(TRightKey).Name}, Count: {leftToRight.Count}")]
    public class Map<TLeftKey, TRightKey>
    {
        /// <summary>
        /// List of elements where the dictionary key is the left key
        /// and the dictionary value is the right key
        /// </summary>
        private Dictionary<TLeftKey, TRightKey> leftToRight;

        /// <summary>
        /// List of elements where the dictionary key is the right key
        /// and the dictionary value is the left key
        /// </summary>
        private Dictionary<TRightKey, TLeftKey> rightToLeft;

        /// <summary>
        /// Initializes a new instance of the Map class
        /// </summary>
        public Map()
        {
            // The two dictionaries mirror each other; every change must update both so lookups
            // work in either direction.
            this.leftToRight = new Dictionary<TLeftKey, TRightKey>();
            this.rightToLeft = new Dictionary<TRightKey, TLeftKey>();
        }

        /// <summary>
        /// Initializes a new instance of the Map class
        /// </summary>
        /// <param name="sourceMap">The source Map that I shall copy myself from</param>
        public Map(Map<TLeftKey, TRightKey> sourceMap)
        {
            // Only the dictionaries are copied; the keys are shared with the source.
            this.leftToRight = new Dictionary<TLeftKey, TRightKey>(
                sourceMap.leftToRight);
            this.rightToLeft = new Dictionary<TRightKey, TLeftKey>(
                sourceMap.rightToLeft);
        }

        /// <summary>
        /// Creates a new mapping of (left, right)
        /// Hint: Left unmapped to right or vice versa is allowed, left mapped to
        /// an already mapped right is not (same for left/right swapped)
        /// </summary>
        /// <param name="left">The left value</param>
        /// <param name="right">The right value</param>
        public void Add(TLeftKey left, TRightKey right)
        {
            // A duplicate left key throws before anything changes. A duplicate right key throws
            // only after the left entry was added, leaving the map half-updated.
            this.leftToRight.Add(left, right);
            this.rightToLeft.Add(right, left);
        }

        /// <summary>
        /// Removes a mapping
        /// </summary>
        /// <param name="left">The left end of the mapping</param>
        /// <param name="right">The right end the mapping</param>
        /// <returns>Returns true on success, false otherwise</returns>
        public bool Remove(TLeftKey left, TRightKey right)
        {
            // is left in leftToRight?
            if (!this.leftToRight.ContainsKey(left))
            {
                return false;
            }

            // is map(left) equal to right?
            if (!this.leftToRight[left].Equals(right))
            {
                return false;
            }

            // Clean up both dictionaries
            this.leftToRight.Remove(left);
            this.rightToLeft.Remove(right);

            // OK, we're done here
            return true;
        }

        /// <summary>
        /// Removes a mapping specified by the left hand side value
        /// </summary>
        /// <param name="left">The left value</param>
        /// <returns>True if the mapping has been removed, false otherwise</returns>
        public bool RemoveLeft(TLeftKey left)
        {
            TRightKey right;

            // Removing by one side finds the partner first so both directions stay in step.
            if (!this.leftToRight.TryGetValue(left, out right))
            {
                return false;
            }

            this.leftToRight.Remove(left);
            this.rightToLeft.Remove(right);

            return true;
        }

        /// <summary>
        /// Removes a mapping specified by the right hand side value
        /// </summary>
        /// <param name="right">The right value</param>
        /// <returns>True if the mapping has been removed, false otherwise</returns>
        public bool RemoveRight(TRightKey right)
        {
            TLeftKey left;

            if (!this.rightToLeft.TryGetValue(right, out left))
            {
                return false;
            }

            this.leftToRight.Remove(left);
            this.rightToLeft.Remove(right);

            return true;
        }

        /// <summary>
        /// Returns the left value of the given right value
        /// </summary>
        /// <param name="right">The right value</param>
        /// <returns>The left value.</returns>
        public TLeftKey GetLeft(TRightKey right)
        {
            TLeftKey val;
            // A missing key returns default(TLeftKey), null for reference types, without throwing.
            this.rightToLeft.TryGetValue(right, out val);
            return val;
        }

        /// <summary>
        /// Returns the right value of the given left value
        /// </summary>
        /// <param name="left">The left value</param>
        /// <returns>The right value</returns>
        public TRightKey GetRight(TLeftKey left)
        {
            TRightKey val;
            // A missing key returns default(TRightKey), which cannot be told apart from a stored
            // default value.
            this.leftToRight.TryGetValue(left, out val);
            return val;
        }

        /// <summary>
        /// Returns true if the map contains the given left value
        /// </summary>
        /// <param name="left">The left value</param>
        /// <returns>True if the left value is in the map</returns>
        public bool ContainsLeft(TLeftKey left)
        {
            return this.leftToRight.ContainsKey(left);
        }

        /// <summary>
        /// Returns true if the map contains the given right value
        /// </summary>
        /// <param name="right">The right value</param>
        /// <returns>True if the right value is in the map</returns>
        public bool ContainsRight(TRightKey right)
        {
            return this.rightToLeft.ContainsKey(right);
        }

        /// <summary>
        /// Returns a collection with the left hand keys
        /// </summary>
        public ICollection<TLeftKey> LeftKeys
        {
            // These are live key views, not copies: changing the map while enumerating them throws
            // InvalidOperationException.
            get { return this.leftToRight.Keys; }
        }

        /// <summary>
        /// Returns a collection with the right hand keys
        /// </summary>
        public ICollection<TRightKey> RightKeys
        {
            get { return this.rightToLeft.Keys; }
        }

        /// <summary>
        /// Clears the map deleting any data in it.
        /// </summary>
        public void Clear()
        {
            this.leftToRight.Clear();
            this.rightToLeft.Clear();
        }
    }
}
