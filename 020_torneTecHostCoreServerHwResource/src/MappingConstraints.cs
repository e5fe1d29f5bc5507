namespace torneTec.HostCoreServer.HwResourceManagement
{
    /// <summary>
    /// A static class for generic mapping constraints.
    /// </summary>
    public static class MappingConstraints
    { 
        /// <summary>
        /// Checks, whether all atomic resources have the same parent in the given
        /// mapping or if all atomic resources in the requirement are still unassigned.
        /// </summary>
        /// <param name="requirement">The requirement being checked</param>
        /// <param name="mapping">The mapping being checked.</param>
        /// <returns>True, if all atomic resources assigned in a given mapping
        /// are within the same resource list.</returns>
        /// <overloads>If a parent is specified: Checks, whether all atomic resources have the same parent 
        /// or if all atomic resources in the requirement are still unassigned.</overloads>
        public static bool SameParent(ResourceRequirement requirement, ResourceManager mapping)
        {
            // The first assigned atom sets the parent that every later assigned atom must match.
            ResourceProvider parent = null;

            foreach (AtomicResourceRequirement req in requirement.DeepAtoms)
            {
                AtomicResource mapped = mapping.GetMappedResource(req);
                // Unassigned atoms are skipped, so a partial or empty assignment passes.
                if (mapped != null)
                {
                    if (parent == null)
                    {
                        parent = mapped.Parent;
                    }
                    else
                    {
                        // Parents are compared by reference.
                        if (parent != mapped.Parent)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks, whether all atomic resources within a requirement are assigned to
        /// mapped atomic resources. Correct indices must be set (i.e. atomic resource N 
        /// in requirement assigned to atomic resource N+k in ResourceList the Nth element 
        /// as well assigned to  N+k+1 etc.). Also checks, wheter all atomic resources have 
        /// the same parent (except for atomic resources that are still unassigned).
        /// </summary>
        /// <param name="requirement">The requirement being checked</param>
        /// <param name="mapping">The mapping being checked.</param>
        /// <returns>True, if all atomic resources are assigned in the mapping with consecutive indices</returns>
        public static bool ConsecutiveSequence(ResourceRequirement requirement, ResourceManager mapping)
        {
            if (!SameParent(requirement, mapping))
            {
                return false;
            }

            // startSet marks whether an assigned atom has been seen yet.
            bool startSet = false;
            int startIndex = -1;
            int relativeIndex = -1;
            
            foreach (AtomicResourceRequirement req in requirement.DeepAtoms)
            {
                // The relative index counts every atom, assigned or not, so gaps in the assignment
                // keep their positions.
                relativeIndex++;

                AtomicResource mapped = mapping.GetMappedResource(req);
                if (mapped != null)
                {
                    int foundIndex = mapped.Index;

                    if (!startSet)
                    {
                        startSet = true;
                        // The first assigned atom fixes the offset. If atom 1 maps to channel
                        // index 5, the start is 4, and atom 3 must then map to index 7.
                        startIndex = foundIndex - relativeIndex;
                    }

                    // Compared only by index, which the SameParent check above makes meaningful
                    // within one parent.
                    if (startIndex + relativeIndex != foundIndex)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
