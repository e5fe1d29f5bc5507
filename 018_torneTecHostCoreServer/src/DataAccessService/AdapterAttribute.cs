using System;

namespace torneTec.HostCoreServer.DataAccessService
{
	/// <summary>
	/// This custom attribute is intended to be used with an exact combination of a topology type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class AdapterAttribute : Attribute
	{
		/// <summary>
		/// Topology type that is supported by the class being annotated
		/// </summary>
		private string topologyType;

		/// <summary>
		/// Initializes a new instance, using the supplied values for the required properties
		/// </summary>
		/// <param name="topologyType">topology type that is supported by the class being annotated</param>
		public AdapterAttribute(string topologyType)
		{
			// The topology type is stored unchanged; because AllowMultiple is true, one class can
			// carry several of these attributes, one per topology type.
			this.topologyType = topologyType;
		}

		/// <summary>
		/// Returns the topology type that is supported by the class being annotated
		/// </summary>
		public string TopologyType
		{
			get
			{
				return this.topologyType;
			}
		}

	}
}
