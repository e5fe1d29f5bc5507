/*
 * Implements the DS1631 module block plugin. It builds configuration, mounting and System
 * Monitoring parameter trees through a PluginDataManager keyed by the DS1631 identifier, and
 * converts those trees to and from RapidPro memory blocks using the CumulateMemory and
 * Update*Parameters helpers imported from PluginAssistance. InitConfigElement drives setup from
 * the variant number in the module properties: it attaches parameters, then narrows ranges in
 * UpdateRanges, then records the migrate version. The public static Pack/Tidy methods match the
 * ModifyMethod shape and scale between user units and 2-byte fixed-point module values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;
using torneTec.HostCoreServer.SystemConfiguration;
using static torneTec.HostCoreServer.HWSystem.Plugin.PluginAssistance;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    #region Class DS1631Plugin

    /// <summary>
    /// Module block plugin for I/O module DS1631
    /// </summary>
    [HWSystemPlugin("Module block plugin", "Description", 0)]
    [ConfigurationDependsOnTopology]
    public class DS1631Plugin : IHWModulePlugin, IConfigPluginBase, IMeasurementDataPluginBase, IVersionCompare
	{
		/// <summary>
		/// Shared key for the data manager and the required-version lookup, so both resolve the
		/// same module type.
		/// </summary>
		private static string identifier = "DS1631";
		#region Fields

		/// <summary>
		/// Version-1 migrate entries; UpdateConfigMigrateVersion receives the whole table, and its
		/// MountingParameters entry versions the Mounting Parameters node built in
		/// InitMountingParameters.
		/// </summary>
		private static PluginMigrateTable pluginMigrateTable = new PluginMigrateTable(
			new NodeMigrateInfo(1, "DefaultModuleMigrate"),
			new NodeMigrateInfo(1, "DefaultChannelMigrate"),
			new NodeMigrateInfo(1, "DefaultPortMigrate"),
			new NodeMigrateInfo(1, "DefaultPortMigrate"),
			new NodeMigrateInfo(1, "DefaultMountingMigrate"));

		/// <summary>
		/// Created once in the constructor; every parameter generation, attachment and memory map
		/// in this class goes through it.
		/// </summary>
		private PluginDataManager dataManager = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates the plugin and
        /// adds all additional methods to the plugin.
        /// </summary>
        public DS1631Plugin()
		{
			this.dataManager = new PluginDataManager(identifier, DS1631ResX.ResourceManager);
		}
		#endregion

		#region IVersionCompare

		public string RequiredVersion
		{
			get
			{
				// Looked up from the shared table on each read; nothing is cached here.
				return RequiredVersionTable.GetVersionInfo(identifier);
			}
		}
		#endregion

		#region IHWModulePlugin Members


		public HWModuleInitParameter InitHWModule(IHWModule module,
			HWModuleInitParameter inventoryData)
		{
			return null;
		}
		#endregion

		#region IConfigPluginBase Members

        /// <summary>
        /// Use this to set the initial values of configuration and
        /// position data.
		/// </summary>
        /// <param name="configurationData">
        /// Reference to the root node of configuration data.
        /// </param>
        /// <param name="position">
        /// Module block position in the system.
        /// </param>
		public void SetDefaultValues(IConsistentNode configurationData,
			ModulePosition position)
        {
			// A freshly generated System Monitoring set for the position's variant is synchronized
			// into the given configuration tree.
			SynchronizeCoreValues(dataManager.GenerateParameters("System Monitoring", position.Variant),
				configurationData);
        }
		#endregion

		#region IMeasurementDataPluginBase Members

		public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channel,
			string measurementType, ModulePosition position)
		{
			return null;
		}

		public RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel,
			RapidProMemoryBlock[] memoryBlock, string measurementType,
			bool enable, ModulePosition position)
		{
			return null;
		}

		public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel,
			string measurementType, ModulePosition position)
		{
            if (measurementType == null)
            {
                return null;
            }

            // Only a module-level request (null channel) for System Monitoring yields memory; a
            // channel or any other type returns null.
            if (measurementType == "System Monitoring" && channel == null)
            {

                IConsistentNode sysMonParams = dataManager.GenerateParameters("System Monitoring", position.Variant);

                // Parameters are regenerated for the variant, and only readable ones are
                // cumulated; the false flag matches GetConfigParameterMemory, while the write
                // paths pass true.
                return CumulateMemory(sysMonParams, false, ParameterAccessibility.Readable);
            }

            return null;
		}

		public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem,
			IWorkingNode node, string measurementType)
		{
            // Any null argument makes the conversion a no-op.
            if ((rapidProMem == null) || (node == null) || (measurementType == null))
            {
                return;
            }
            IWorkingNode monitoringData;
            if (measurementType == "System Monitoring")
             {
                // The System Monitoring node is filled first, then every child whose name starts
                // with "Channel" is filled from the same blocks; the cast requires those children
                // to be working nodes.
                if (node.TryGetNode("System Monitoring", out monitoringData))
                {
                    UpdateMonitoringParameters(rapidProMem, monitoringData);
                    foreach(IWorkingElement workingElement in monitoringData)
                    {
                        if (workingElement.Name.StartsWith("Channel"))
                        {
                            UpdateMonitoringParameters(rapidProMem, (IWorkingNode)workingElement);
                        }
                    }
                    
                }
            }
		}
		#endregion

		#region IConfigPluginBase Members

		public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
		{
			if (moduleBlock != null)
			{
				// Read path: readable configuration parameters of the block; a null block gives
				// null.
				return CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable);
			}
			return null;
		}

        /// <summary>
        /// Use this to handle additional changes in the configuration tree
		/// when the compatible version changes.
		/// </summary>
        /// <param name="moduleBlock">
		/// The module block to change.
		/// </param>
		public void InitConfigElement(IModuleBlock moduleBlock)
        {
            if (moduleBlock != null)
            {
				IConsistentNode topology = moduleBlock.Properties;
				// A variant of 0 means no variant is known, so nothing is attached, ranged or
				// migrated.
				uint variant = ExtractVariantNo(topology);

				if (variant != 0)
                {
					// Text values and inversion access are set first; the Configuration and System
					// Monitoring parameters are attached before UpdateRanges, which looks up
					// "Configuration\\Output Voltage Range" in the same ConfigData.
					dataManager.UpdatePluginTextValues(moduleBlock, moduleBlock.ModulePosition.IsSingleUnit);
					dataManager.UpdateInversionAccess(moduleBlock, variant);
					dataManager.AttachParameters(moduleBlock.ConfigData, "Configuration", "Configuration", variant);
					// Returns the System Monitoring node under ConfigData, which then receives its
					// parameters.
					IConsistentNode setupSystemMonitor = dataManager.EnsureSetupStructure(moduleBlock.ConfigData, "System Monitoring", "System Monitoring", variant);
					dataManager.AttachParameters(setupSystemMonitor, "System Monitoring", variant);

					UpdateRanges(moduleBlock, topology);

					// Recorded last, after the tree is complete.
					PluginDataManager.UpdateConfigMigrateVersion(moduleBlock, pluginMigrateTable);
				}
			}
        }

		public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
		{
			// Write path: only read-writable parameters are cumulated, with the flag set to true.
			return CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
		}

        public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem,
			IConsistentNode configData)
        {
            if (configData != null)
            {
				// Only configData is checked for null here; rapidProMem is passed on as given.
				UpdateSetupParameters(rapidProMem, configData);
			}
        }
		#endregion

		#region IMountingDataPlugin Members

        public RapidProMemoryBlock[] GetMountingParameterMemory(IConsistentNode HWModuleProperties)
        {
			uint variantNumber = ExtractVariantNo(HWModuleProperties);
            if (variantNumber != 0)
            {
				// The mounting map is built from the variant alone, not from existing values;
				// variant 0 gives null.
				return this.dataManager.GenerateMemoryMap("Mounting", ParameterAccessibility.Readable, variantNumber);
            }

            return null;
        }

        public RapidProMemoryBlock[] ConvertMountingParametersToModuleMem(IConsistentNode mountingData)
		{
			return CumulateMemory(mountingData, true, ParameterAccessibility.ReadWritable);
		}

        public void InitMountingParameters(
			RapidProMemoryBlock[] memory,
			IConsistentNode HWModuleProperties)
        {
            if (HWModuleProperties != null)
            {
				uint variantNumber = ExtractVariantNo(HWModuleProperties);
                if (variantNumber != 0)
                {
					// Creates or versions the "Mounting Parameters" node under the module
					// properties, the same path UpdateRanges reads supported frequencies from; the
					// node is then populated and filled from memory.
					IConsistentNode setup_MountingParameters = 
						dataManager.EnsureVersionSetupStructure(HWModuleProperties, 
						"Mounting Parameters", "Mounting", variantNumber,
						pluginMigrateTable.MountingParameters);
					dataManager.AttachParameters(setup_MountingParameters, "Mounting", variantNumber);

					UpdateSetupParameters(memory, setup_MountingParameters);
				}
			}
        }
        #endregion

		#region Internal helper methods

		#region 1st level range updates (triggered by location parameters)

		/// Updates the 'Output Voltage Range' parameter depending on the
		/// module location
		private void UpdateOutputVoltageRange(IConsistentValue parameter,
			IWorkingValue workingParameter, IRange newRange, object[] dependencies)
        {
			// Keeps the selection by position. If the old value sits at index 1 and the new list
			// is {"bipolar", "unipolar"}, it becomes "unipolar".
			IList<string> OldList = ((ItemRange<string>)parameter.Range).List;
			IList<string> NewList = ((ItemRange<string>)newRange).List;

			int SelectedOldIndex = OldList.IndexOf((string)(parameter.Value));

			// A value not in the old list (index -1) is left as is; only the range changes.
			if ( SelectedOldIndex >= 0 )
            {
				if (SelectedOldIndex < NewList.Count)
				{
					((IConsistentValueInternal)parameter).SetValue(NewList[SelectedOldIndex]);
					// The working parameter is optional and is mirrored only when a matching new
					// entry exists.
					if (workingParameter != null)
					{
						((IWorkingValueInternal)workingParameter).SetValue(NewList[SelectedOldIndex]);
					}
				}
				else
                {
					((IConsistentValueInternal)parameter).SetValue("");
					// The old index lies beyond the new list, so the value is cleared and the
					// parameter disabled.
					parameter.Enabled = false;
				}
			}
			// The range is replaced in every case, after the value has been adjusted.
			parameter.Range = newRange;
		}
		#endregion

		#region 2nd level range updates (triggered by other parameter ranges)

		private void UpdateRanges(IModuleBlock pluginBlock, IConsistentNode topology)
		{
			IConsistentValue parameter;
			if (pluginBlock.ConfigData.TryGetValue(
				    "Configuration\\Output Voltage Range", out parameter))
			{
				// Only non-single units get the bipolar/unipolar range; the parameter is renamed
				// "Input Voltage" and its unit cleared, with UpdateOutputVoltageRange as the range
				// callback.
				if (!pluginBlock.ModulePosition.IsSingleUnit)
				{
					var newRange = new ItemRange<string>(new[] { "bipolar", "unipolar" });
					RangeUpdater<string>.Initialize(parameter, UpdateOutputVoltageRange, null, newRange);
					((ICoreValue)parameter).ForceName("Input Voltage");
					parameter.Unit = "";
				}
			}

			foreach (IModuleChannel channel in pluginBlock.Channels)
			{
				// Invariant culture keeps the channel number as plain digits: channel 3 gives
				// "Mounting Parameters\\Channel 3\\Supported Frequencies".
				string path = string.Format(CultureInfo.InvariantCulture,
					"Mounting Parameters\\Channel {0}\\Supported Frequencies",
					channel.ChannelNo);
				IConsistentValue frequenciesParam;
				if (topology.TryGetValue(path, out frequenciesParam))
				{
					IConsistentNode channelConfig = channel.ConfigData;
					IConsistentValue lowPassFilterFreq;
					if (channelConfig.TryGetValue("Configuration\\Low Pass Filter Frequency", out lowPassFilterFreq))
					{
						// The current frequency is saved before its range is replaced.
						int presentValue = (int)lowPassFilterFreq.Value;
						Array unsortedFrequencies = frequenciesParam.Value as Array;
						// Cloning keeps the stored mounting value in its original order; the cast
						// requires the value to be an int array.
						int[] frequencies = unsortedFrequencies.Clone() as int[];
						Array.Sort(frequencies);
						RangeUpdater<int>.Initialize(lowPassFilterFreq, new ItemRange<int>(frequencies));
						// The saved value is forced back only if it is supported: for supported
						// {1000, 10, 100}, sorted to {10, 100, 1000}, a present 100 is restored.
						if (Array.Exists(frequencies, member => member == presentValue))
						{
							((ICoreValue)lowPassFilterFreq).ForceValue(presentValue);
						}
					}
				}
			}
		}
		#endregion

		#region Modifier methods

		// Packs [Voltage Range] from user to module
		public static void PackInputVoltageRange(double input, ref byte[] output,
			IConsistentValue actualValue)
		{
			// Scales volts to 2.5 mV steps and truncates to short: 1.0 V gives 400, 5.0 V gives
			// 2000. GetBytes replaces the preallocated array.
			short tempMem = (short)(input * 400); //   2 Byte 2.5mV
			output = new byte[2];
			output = BitConverter.GetBytes(tempMem);
		}

		// Tidies [Voltage Range] from module to user
		public static void TidyInputVoltageRange(byte[] input, ref double output,
			IConsistentValue actualValue)
		{
			// Calculation of input: signed short
			short tempValue = BitConverter.ToInt16(input, 0);
			// Inverse of the pack step: 400 × 0.0025 gives 1.0 V, rounded to four decimals.
			output = Math.Round(tempValue * 0.0025, 4);
		}


		// Packs [Supported Frequencies] from user to module
		public static void PackSupportedFrequencies(int[] input, ref byte[] output,
			IConsistentValue actualValue)
		{
			// Each frequency is truncated to ushort and appended as two bytes in BitConverter
			// order, so {10, 1000} gives 4 bytes.
			List<byte> converter = new List<byte>();
			foreach (var item in input)
			{
				ushort sf = (ushort)item;
				byte[] frequency = new byte [2];
				frequency = BitConverter.GetBytes(sf);
				converter.Add(frequency[0]);
				converter.Add(frequency[1]);
			}
			output = converter.ToArray();
		}

		// Tidies [Supported Frequencies] from module to user
		public static void TidySupportedFrequencies(byte[] input, ref int[] output,
			IConsistentValue actualValue)
		{
			// Calculation of output: unsigned short
			List<int> converter = new List<int>();
			// Calculate input byte count in byte order: [LSB] .... [MSB]
			for (int k = 0; k < input.Length; k += 2)
			{
				// Reads two bytes per frequency, so N frequencies need 2N input bytes.
				ushort frequency = BitConverter.ToUInt16(new byte[2] { input[k], input[k + 1] }, 0);
				converter.Add((int)frequency);
			}
			output = converter.ToArray();
		}

		// Packs [Channel Temperature] from user to module
		public static void PackChannelTemperature(double input, ref byte[] output,
			IConsistentValue actualValue)
		{
			// Stores tenths of a degree, truncated to short: 25.5 gives 255.
			short tempMem = (short)(input * 10); //   2 Byte
			output = new byte[2];
			output = BitConverter.GetBytes(tempMem);

		}

		// Tidies [Channel Temperature] from module to user
		public static void TidyChannelTemperature(byte[] input, ref double output,
			IConsistentValue actualValue)
		{
			// Calculation of input: signed short
			short tempValue = BitConverter.ToInt16(input, 0);
			// Inverse of the pack step: 255 × 0.1 gives 25.5, rounded to one decimal.
			output = Math.Round(tempValue * 0.1, 1);
		}
		#endregion

		#endregion
	}
	#endregion
}
