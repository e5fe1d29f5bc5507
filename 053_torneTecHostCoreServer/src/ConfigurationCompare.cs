using System;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.Messages;
using torneTec.HostCoreServer.Serialization;

namespace torneTec.HostCoreServer
{
	/// <summary>
	/// This class is an implementation of the <see cref="IConfigurationCompare"/> interface.
	/// It is used for compare system configuration between RTDS, RTI and RP work packages.
	/// </summary>
	public class ConfigurationCompare : IConfigurationCompare
	{
		internal const string MODULE_NAME = "SystemConfiguration";
		internal const int MAIN_MODULE_NUMBER = 211;
		internal const int SUB_MODULE_NUMBER = 39;

		internal const int PSSC_TYPE = 2;
		internal const int BDH_TYPE = 3;

		private string applicationTypeString;

		/// <summary>
		/// This method compare a system configuration for a given configuration file with the corresponding application type.
		/// </summary>
		/// <param name="configurationFilePath">The System_configuration_model.xml file path.</param>
		/// <param name="applicationType">The application type to compare with.</param>
		/// <param name="message">The returned message object contain the cause of the comparison failure.</param>
		/// <returns>True, if the configuration matches the application type, false otherwise.</returns>
		public bool Match(string configurationFilePath, int applicationType, out object message)
		{
			// Any type other than PSSC_TYPE or BDH_TYPE gets the text "Error" and, since neither
			// comparison runs, always fails the match.
			switch (applicationType)
			{
				case PSSC_TYPE:
					applicationTypeString = "Rapid-Pro Configuration";
					break;

				case BDH_TYPE:
					applicationTypeString = "Real-Time Implementation";
					break;

				default:
					applicationTypeString = "Error";
					break;
			}

			message = null;

			bool success = false;
			// Only the BDH and PSSC types are checked; success stays false for every other value,
			// which leads to the failure message below.
			if (applicationType.Equals(BDH_TYPE))
			{
				success = CompareApplicationBDH(configurationFilePath, out message);
			}
			else if (applicationType.Equals(PSSC_TYPE))
			{
				success = CompareApplicationPSSC(configurationFilePath, out message);
			}

			if (!success)
			{
				// On failure, any message set by the comparison is replaced by a
				// DifferentTypesErrorMsg naming the file and the expected application type.
				using (MessageWrapper messageWrapper =
						new MessageWrapper(
							MAIN_MODULE_NUMBER,
							SUB_MODULE_NUMBER,
							MODULE_NAME))
				{
					using (IContext messageContext =
							messageWrapper.CreateContext(new DifferentTypesErrorMsg(configurationFilePath, applicationTypeString)))
					{
						message = messageContext.ContextMessage;
					}
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Compare application type of Rapid Pro.
		/// </summary>
		private bool CompareApplicationPSSC(string configurationFilePath, out object message)
		{
			// PSSC is taken as the negation of BDH, so a file that cannot be read as BDH, for
			// example one lacking the SystemConfiguration node, counts as PSSC.
			return !CompareApplicationBDH(configurationFilePath, out message);
		}

		/// <summary>
		/// Compare application type of RTDS and RTI.
		/// </summary>
		private bool CompareApplicationBDH(string configurationFilePath, out object message)
		{
			message = null;

			ICoreSerializeAttribute attributeType = null;

			// Exceptions from opening or parsing the file are not caught here and reach the caller
			// of Match.
			using (System.IO.StreamReader sr = new System.IO.StreamReader(configurationFilePath))
			{
				IXmlSerializer serializer = new XmlSerializer();
				ICoreSerializeNode rootNode = serializer.Read(sr);

				// The root element must be named Application; any other root means no match.
				if (!rootNode.Name.Equals("Application"))
				{
					return false;
				}

				ICoreSerializeNodes nodes = rootNode.Nodes;

				bool foundNode = false;
				foreach (ICoreSerializeNode valueNode in nodes)
				{
					// Only the first child named like MODULE_NAME is looked at; later ones are
					// ignored.
					if (valueNode.Name.Equals(MODULE_NAME))
					{
						try
						{
							// A lookup failure on the type attribute is treated as a mismatch
							// rather than an error.
							attributeType = valueNode.Attributes.Item("type");
							foundNode = true;
							break;
						}
						catch (Exception)
						{
							return false;
						}
					}
				}

				if (!foundNode)
				{
					return false;
				}
			}

			if (attributeType != null)
			{
				// The comparison is case-sensitive: only the exact value "BDH" matches.
				return attributeType.Value.Equals("BDH");
			}

			return false;
		}
	}
}
