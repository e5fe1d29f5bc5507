namespace torneTec.BusAccess.Ethernet
{
	/// <summary>
	/// Defines constants for the names of known intertfaces.
	/// </summary>
	public class InterfaceNames
	{
		/// <summary>
		/// Unknown interface.
		/// </summary>
		public const string Unknown = "Unknown interface";

		// Vector interface name constants
		/// <summary>
		/// Vector hardware VN5610 interface.
		/// VN5610 interface uses Vector access provider AccessProviderNames.Vector to communicate with the library load.
		/// </summary>
		public const string VectorVN5610 = "VN5610";
		/// <summary>
		/// Vector hardware VN5610A interface.
		/// VN5610A interface uses Vector access provider AccessProviderNames.Vector to communicate with the library load.
		/// </summary>
		public const string VectorVN5610A = "VN5610A";
	}
}
