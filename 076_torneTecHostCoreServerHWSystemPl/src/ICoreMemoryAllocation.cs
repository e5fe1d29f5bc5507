namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The <c>CoreMemoryAllocation</c> interface is used to read and set the memory location of parameter and
    /// trigger core values and related action elements.
    /// </summary>
    public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
    {
        /// <summary>
        /// Get the memory location.
        /// </summary>
        RapidProMemoryBlockLocation Location { get; set; }

        /// <summary>
        /// Gets the batch number of the element. The first batch number shall be zero.
        /// </summary>
        uint CellBatch { get; set; }

        /// <summary>Duplicates the CoreValue (Clones independent).</summary>
        ICoreMemoryAllocation Duplicate();

        /// <summary>Duplicates the CoreValue at the given place.</summary>
        /// <param name="relativePlacement">Defines the place where the new core value is placed.
        /// If zero, the new core value is placed after the old instance. A negative value, specifies how many
        /// place it should be placed before the old instance.</param>
        ICoreMemoryAllocation Duplicate(int relativePlacement);

        /// <summary>
        /// Creates a shallow copy of the ConsistentCoreValue.
        /// </summary>
        /// <returns>A shallow copy of the ConsistentCoreValue.</returns>
        ICoreMemoryAllocation ShallowCopy();
    }
}
