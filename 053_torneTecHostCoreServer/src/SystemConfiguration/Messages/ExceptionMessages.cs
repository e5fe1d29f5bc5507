using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.SystemConfiguration.Consistency;
using torneTec.HostCoreServer.SystemConfiguration.Export;

namespace torneTec.HostCoreServer.SystemConfiguration.Messages
{
	/// <summary>
	/// Indicates that the writing or reading of a system configuration fails completely.
	/// </summary>
	public class SaveConfigFailed : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public SaveConfigFailed()
			: base(Severity.Fatal)
		{
			// Every message of this group uses module 211, sub module 39, so MessageCode alone
			// tells the messages apart and must stay unique here.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Code 1 is for the save failure and code 2 for the load failure, although both
			// summaries read the same.
			MessageCode = 1;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that the writing or reading of a system configuration fails completely.
	/// </summary>
	public class LoadConfigFailed : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public LoadConfigFailed()
			: base(Severity.Fatal)
		{
			// Uses the same module numbers as SaveConfigFailed, with only the message code telling
			// load and save apart.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 2;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that the writing of a sub configuration inside of a system configuration fails.
	/// </summary>
	public class SaveSubConfigFailed : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="subComponent">The component which couldn't be written.</param>
		public SaveSubConfigFailed(string subComponent)
			: base(Severity.Fatal)
		{
			// Severity is fatal, like a failed whole save, though only one sub component failed.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 3;
			DialogFormat = DialogFormat.OK;

			// The single parameter carries the name of the component that failed, so the text can
			// name it.
			AddParameter(subComponent);
		}
	}

	/// <summary>
	/// Indicates that the reading of a sub configuration inside of a system configuration fails.
	/// </summary>
	public class LoadSubConfigFailed : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="subComponent">The component which couldn't be read.</param>
		public LoadSubConfigFailed(string subComponent)
			: base(Severity.Fatal)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 4;
			DialogFormat = DialogFormat.OK;
			// Same parameter rule as SaveSubConfigFailed, but code 4 marks the read direction.
			AddParameter(subComponent);
		}
	}

	#region "Platform Configurator Messages"

	/// <summary>
	/// Indicates that the creation with a port combination for the service device mapping leads to a warning.
	/// </summary>
	public class DevMappingPortDirectionWarningMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="innerPortType">type of the inner port</param>
		/// <param name="outerPortType">type of the outer port</param>
		public DevMappingPortDirectionWarningMsg(string innerPortType, string outerPortType)
			: base(Severity.Warning)
		{
			// Codes 5 to 11 and 18 are not used by any message in this group.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// This warning shares its parameters with code 13; only the severity and the code
			// differ.
			MessageCode = 12;
			DialogFormat = DialogFormat.OK;

			// Parameter order is inner first, then outer, so the message text must fill its slots
			// in that order.
			AddParameter(innerPortType);
			AddParameter(outerPortType);
		}
	}

	/// <summary>
	/// Indicates that the creation with a port combination for the service device mapping leads to a error.
	/// </summary>
	public class DevMappingPortDirectionErrorMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="innerPortType">type of the inner port</param>
		/// <param name="outerPortType">type of the outer port</param>
		public DevMappingPortDirectionErrorMsg(string innerPortType, string outerPortType)
			: base(Severity.Error)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Error severity, unlike code 12 which passes the same port types as a warning.
			MessageCode = 13;
			DialogFormat = DialogFormat.OK;

			AddParameter(innerPortType);
			AddParameter(outerPortType);
		}
	}

	/// <summary>
	/// Indicates that a mapping between two ports was created.
	/// </summary>
	public class MappingCreatedMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="innerPortName">Name of the inner port</param>
		/// <param name="outerPortName">Name of the outer port</param>
		public MappingCreatedMsg(string innerPortName, string outerPortName)
			: base(Severity.Info)
		{
			// Info severity, for a mapping that was made, not a failure.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Takes port names, not port types as codes 12 and 13 do.
			MessageCode = 14;
			DialogFormat = DialogFormat.OK;

			AddParameter(innerPortName);
			AddParameter(outerPortName);
		}
	}

	/// <summary>
	/// Indicates that the creation with a port combination for the service device mapping leads to a Error.
	/// </summary>
	public class MappingPortCombinationErrorMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="innerPortName">Name of the inner port</param>
		/// <param name="outerPortName">Name of the outer port</param>
		public MappingPortCombinationErrorMsg(string innerPortName, string outerPortName)
			: base(Severity.Error)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 15;
			DialogFormat = DialogFormat.OK;

			// Inner port name first, then outer port name, as in the other mapping messages.
			AddParameter(innerPortName);
			AddParameter(outerPortName);
		}
	}

	/// <summary>
	/// Indicates that the creation action of a device mapping fails.
	/// It means the mapping already contains one of the ports.
	/// </summary>
	public class MappingPortsAlreadyMapped : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="innerPortName">Name of the inner port</param>
		/// <param name="outerPortName">Name of the outer port</param>
		public MappingPortsAlreadyMapped(string innerPortName, string outerPortName)
			: base(Severity.Error)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 16;
			DialogFormat = DialogFormat.OK;

			// Both port names are passed even if only one of them is already mapped.
			AddParameter(innerPortName);
			AddParameter(outerPortName);
		}
	}

	/// <summary>
	/// Indicates a multi mapping
	/// </summary>
	public class MappingMultiMappingErrorMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="portName">Port name</param>
		public MappingMultiMappingErrorMsg(string portName)
			: base(Severity.Error)
		{
			// Takes only one port name, the port that is mapped more than once.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 17;
			DialogFormat = DialogFormat.OK;

			AddParameter(portName);
		}
	}

	/// <summary>
	/// Indicates a wrong pair of ports for mapping
	/// </summary>
	public class MappingPortOwnTypeErrorMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingPortOwnTypeErrorMsg()
			: base(Severity.Error)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Code 18 is skipped; this message has no parameters.
			MessageCode = 19;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Contains warning message strings to be passed during the pre build process.
	/// </summary>
	public class ConfigurationPreBuildWarningMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="componentName">the name of the component</param>
		public ConfigurationPreBuildWarningMsg(string componentName)
			: base(Severity.Warning)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 20;
			DialogFormat = DialogFormat.OK;
			// The component name is its only parameter, filled in during the pre build check.
			AddParameter(componentName);
		}
	}

	/// <summary>
	/// Indicates that all ports are connected as mapped.
	/// </summary>
	public class MappingExtWiringMatch : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingExtWiringMatch()
			: base(Severity.Info)
		{
			// Codes 21 to 25 are the results CheckExternalWiring reports for the external wiring.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Info for a full match, while open, mismatch and incomplete are warnings.
			MessageCode = 21;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that there is no external wiring to connect a used mapping.
	/// </summary>
	public class MappingExtWiringOpen : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingExtWiringOpen()
			: base(Severity.Warning)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Sent when the found count is zero in the wiring check.
			MessageCode = 22;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that the external wiring is mismatching.
	/// </summary>
	public class MappingExtWiringMismatch : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingExtWiringMismatch()
			: base(Severity.Warning)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Sent when every expected link was found but other lines are still wired.
			MessageCode = 23;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that both ports of a mapping are the same port.
	/// </summary>
	public class MappingSamePortErrorMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingSamePortErrorMsg()
			: base(Severity.Error)
		{
			// Raised when inner and outer port are the same port.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 24;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that the external wiring between buses is incomplete.
	/// </summary>
	public class MappingExtWiringIncomplete : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingExtWiringIncomplete()
			: base(Severity.Warning)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Sent when some of the expected links were found but not all.
			MessageCode = 25;
			DialogFormat = DialogFormat.OK;
		}
	}

	/// <summary>
	/// Indicates that the configuration and the application are of different types.
	/// </summary>
	public class DifferentTypesErrorMsg : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="configurationFile">The configuration file</param>
		/// <param name="applicationType">The type of the application</param>
		public DifferentTypesErrorMsg(string configurationFile, string applicationType)
			: base(Severity.Error)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// The file name comes first, then the application type.
			MessageCode = 26;
			DialogFormat = DialogFormat.OK;

			AddParameter(configurationFile);
			AddParameter(applicationType);
		}
	}
	/// <summary>
	/// Indicates that actions will be done to the platform configuration during saving. These actions will not be thereafter.
	/// </summary>
	public class MigrationPreSaveWarning : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MigrationPreSaveWarning()
			:base(Severity.Warning)
		{
			// Warning before saving; it has no parameters.
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			MessageCode = 27;
			DialogFormat = DialogFormat.OK;
		}
	}
	/// <summary>
	/// Indicates that the platform configuration is of a newer version than the active version installed.
	/// </summary>
	public class ConfigurationFileTooNewError : BaseMessage
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public ConfigurationFileTooNewError()
			: base(Severity.Error)
		{
			ModuleName = "System Configuration";
			MainModuleNumber = 211;
			SubModuleNumber = 39;
			// Error for a file whose version is newer than the one installed.
			MessageCode = 28;
			DialogFormat = DialogFormat.OK;
		}
	}
	#endregion
}
