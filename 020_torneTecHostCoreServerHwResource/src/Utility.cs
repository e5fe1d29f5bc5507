using System.Diagnostics;

namespace torneTec.HostCoreServer.HwResourceManagement
{
	/// <summary>
	/// MappingDifference is used in events to signalize changes
	/// </summary>
	public enum MappingDifference
    {
		/// <summary>
		/// Item removed
		/// </summary>
		Removed,
		/// <summary>
		/// Item added
		/// </summary>
		Added
    }

	/// <summary>
	/// MappingConstraint checks whether the current mapping is allowed for a requirement
	/// </summary>
	/// <param name="requirement"></param>
	/// <param name="mapping"></param>
	/// <returns></returns>
	public delegate bool MappingConstraint(ResourceRequirement requirement, ResourceManager mapping);

    /// <summary>
    /// A function to check to types
    /// </summary>
    /// <param name="supply">The value, which should have the full filled</param>
    /// <param name="demand">The value, which should be full filled by supply.</param>
    /// <returns></returns>
    public delegate bool FullFillOperator(object supply, object demand);
    
	/// <summary>
	/// Interface handling named values with a relational meaning
	/// </summary>
    public interface INamedValue
    {
		/// <summary>
		/// Gets or sets the name of the property
		/// </summary>
        string Name { get; set; }
		/// <summary>
		/// Gets or sets the value of the property
		/// </summary>
        object Value { get; set; }
    }

	/// <summary>
	/// The enum MappingState explains the mapping states.
	/// </summary>
	public enum MappingState
	{
		/// <summary>
		/// This requirement is not mapped to a resource
		/// </summary>
		NotAssigned,

		/// <summary>
		/// This requirement is mapped to a resource and all mapping constraints are respected
		/// </summary>
		Ok,

		/// <summary>
		/// This requirement is mapped to a resource but has mapping constraints which are not respected.
		/// </summary>
		Conflict,

		/// <summary>
		/// The identifier of the resource is missing.
		/// </summary>
		MissingResource
	}

	/// <summary>
	/// The structure contains two properties where one is the requirement, described by required properties,
	/// and the other is the property which was provided by the resource.
	/// Plus an indicator of satisfaction.
	/// </summary>
	[DebuggerDisplay("{supply.Value} {demand} - {isSatisfied}")]
	public struct MatchingResult
	{
		/// <summary>
		/// The property, which is supplied by the AtomicResource
		/// </summary>
		public INamedValue supply;

		/// <summary>
		/// The required property, which is requested between the ResourceRequirement and AtomicResourceRequirements
		/// </summary>
		public RequiredProperty demand;

		/// <summary>
		/// The indicator, if value satisfies the demanded requirement.
		/// </summary>
		public bool isSatisfied;
	}
}
