namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// This class provides information about a change that has taken place in a mapping.
    /// It contains a list of added and a list of removed mappings.
    /// </summary>
    [DebuggerDisplay("{AddedAssignments.Count} added, {RemovedAssignments.Count} removed")]
    public class MappingEventArgs : EventArgs
    {
        /// <summary>
        /// A list of all mappings (resource Id / requirements Id) that have been added.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDictionary<string, string> addedAssignments;

        /// <summary>
        /// A list of all mappings (resource Id / requirements Id) that have been removed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDictionary<string, string> removedAssignments;

        /// <summary>
        /// Initializes a new instance of the MappingEventArgs class.
        /// </summary>
        public MappingEventArgs()
        {
            // Keys are resource Ids, so one event can carry each resource at most once per list.
            this.addedAssignments = new Dictionary<string, string>();
            this.removedAssignments = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets a list of mappings that have been added.
        /// </summary>
        public IDictionary<string, string> AddedAssignments
        {
            [DebuggerStepThrough]
            get { return this.addedAssignments; }
        }

        /// <summary>
        /// Gets a list of mappings that have been removed.
        /// </summary>
        public IDictionary<string, string> RemovedAssignments
        {
            [DebuggerStepThrough]
            get { return this.removedAssignments; }
        }

        /// <summary>
        /// Tells the MappingEventArgs instance what's happened in a mapping.
        /// </summary>
        /// <param name="resourceId">Identifier of the mapping resource.</param>
        /// <param name="requirementsId">Identifier of the required resource in a mapping.</param>
        /// <param name="difference">The kind of change</param>
        public void AnnounceModification(string resourceId, string requirementsId, MappingDifference difference)
        {
            if (difference == MappingDifference.Added)
            {
                // Dictionary.Add throws ArgumentException if this resource Id was already
                // announced as added in this event.
                this.addedAssignments.Add(resourceId, requirementsId);
            }
            else if (difference == MappingDifference.Removed)
            {
                // Throws as well when the same resource Id is announced as removed twice.
                this.removedAssignments.Add(resourceId, requirementsId);
            }
        }

        /// <summary>
        /// Tells the MappingEventArgs instance what's happened during a mapping.
        /// </summary>
        /// <param name="assignments">The list of resource Ids and resource requirements Ids of the changed mappings.</param>
        /// <param name="difference">The kind of change</param>
        public void AnnounceModification(Map<string, string> assignments, MappingDifference difference)
        {
            // Each left key must be a resource Id and each right value a requirement Id; the map's
            // one-to-one rule means no requirement Id repeats.
            foreach (string key in assignments.LeftKeys)
            {
                // Kinds other than Added or Removed are ignored by the overload called here.
                this.AnnounceModification(key, assignments.GetRight(key), difference);
            }
        }
    }
}
