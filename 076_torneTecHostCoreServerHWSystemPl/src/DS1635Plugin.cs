using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using torneTec.HostCoreServer.DataModelActions;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// This is the Plugin class for the DS1635 board.
    /// It manages hardware-related information like hardware setup, console or measurement memory.
    /// </summary>
    [HWSystemPlugin("Module block plugin", "Description", 0)]
    [ConfigurationDependsOnTopology()]
    public class DS1635Plugin : IHWModulePlugin, IConfigPluginBase, IMeasurementDataPluginBase, IVersionCompare
    {
        // identifier for all objects belonging to the DS1635
        private static string identifier = "DS1635";

        // this pluginMigrateTable denotes the latest available version for all nodes of this module
        // module level
        // - ModuleMigrateVersion: 1
        // channel level
        // - ChannelMigrateVersion: 1
        // - InportMigrateVersion: 1
        // - OutportMigrateVersion: 1
        // mounting level
        // - MountingMigrateVersion: 1
        private static PluginMigrateTable pluginMigrateTable = new PluginMigrateTable(
            new NodeMigrateInfo(1, "DefaultModuleMigrate"),                  // ModuleMigrateVersion
            new NodeMigrateInfo(1, "DefaultChannelMigrate"),                 // ChannelMigrateVersion
            new NodeMigrateInfo(1, "DefaultPortMigrate"),                    // InportMigrateVersion
            new NodeMigrateInfo(1, "DefaultPortMigrate"),                    // OutportMigrateVersion
            new NodeMigrateInfo(1, "DefaultMountingMigrate"));               // MountingMigrateVersion

        // the data manager for the parameters of this module
        private PluginDataManager dataManager;

        #region Constructors

        /// <summary>
        /// Constructor of the DS1635 Plugin
        /// </summary>
        public DS1635Plugin()
        {
            this.dataManager = new PluginDataManager(identifier, DS1635ResX.ResourceManager);
        }
        #endregion Constructors

        #region IPlugin methods

        /// <summary>
        /// Gets the required version information of this plugin.
        /// </summary>
        public string RequiredVersion
        {
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }

        #endregion IPlugin methods

        // The HWModuleInitParameter is used to initialize topology values that depend on the actual modul
        // firmware. It also consists of firmware version information.
        // For the DS1635 no inventory information is available.
        #region IHWModule Plugin methods

        /// <summary>
        /// This method enables the plugin to modify the topology dependend parameters before they are used in the variable
        /// descriptions and range updates. It also set's the firmware version for compatibility checking.
        /// </summary>
        /// <param name="module">The module object that belongs to the HWModuleInitParameter.</param>
        /// <param name="inventoryData">The dedicated inventory values.</param>
        /// <returns>The HWModuleInitParameter with dependend HW-topology values and information about the module firmware.</returns>
        public HWModuleInitParameter InitHWModule(IHWModule module, HWModuleInitParameter inventoryData)
        {
            return null;
        }

        #endregion IHWModule Plugin methods

        // These methods are used to update the values of topology dependent perameter values.
        #region IConfigPluginBase methods

        /// <summary>
        /// Set default values for all parameter dependend on the module position.
        /// </summary>
        /// <param name="configurationData">The configuration tree to be modified.</param>
        /// <param name="position">The module position.</param>
        public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
        {
            return;
        }

        #endregion IConfigPluginBase methods

        #region IMeasurementDataPluginBase methods

        /// <summary>
        /// Returns the memory blocks and commands which must be executed on the
        /// module before the measurement.
        /// </summary>
        /// <param name="channel">The instantiated channel.</param>
        /// <param name="measurementType">The measurement type which dependes on the module (only Module).</param>
        /// <returns>The memory block with the memory actions.</returns>
        public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            return null;
        }

        /// <summary>
        /// Updates the memory blocks for start and stop measurement, to activate
        /// the self test of the module.
        /// </summary>
        /// <param name="channel">The Instantiated channel.</param>
        /// <param name="memoryBlock">The RapidProMemoryBlock array which has to be modified.</param>
        /// <param name="measurementType">Specifies the measurement type which dependes on the module (only Module).</param>
        /// <param name="enable">Specifies whether the self test activation is to be put into the
        /// RapidProMemoryBlock memory block.</param>
        /// <returns>The memory blocks activating the self test when enabled; otherwise null.</returns>
        public RapidProMemoryBlock[] UpdateMeasurementActionMemory
            (IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position)
        {
            // Self-test activation memory is built only when enabled and the type starts with
            // "SelfTest". In every other case null is returned.
            if (enable && measurementType.StartsWith("SelfTest"))
            {
                return PluginAssistance.CumulateMemory(dataManager.GenerateParameters(
                    "Selftest\\Activate", ParameterOwner.Module, position.Variant),
                        true, ParameterAccessibility.ReadWritable);
            }
            return null;
        }

        /// <summary>
        /// Returns the memory blocks and commands to read values after measurement.
        /// </summary>
        /// <param name="channel">The instantiated channel.</param>
        /// <param name="measurementType">The measurement type which dependes on the module (only Module).</param>
        /// <returns>The memory block with the memory actions.</returns>
        public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            IConsistentNode topology = dataManager.GenerateParameters("Selftest\\Data",
                ParameterOwner.Module, position.Variant);
            if (measurementType.StartsWith("SelfTest"))
            {
                // "SelfTest2" selects result 2. Every other type that starts with "SelfTest" falls
                // back to result 1.
                string resultName = (measurementType == "SelfTest2") ? "Selftest Result 2" :
                    "Selftest Result 1";
                IConsistentValue resultValue;
                // If the result parameter is absent from the generated topology, no read memory is
                // requested and null is returned.
                if (topology.TryGetValue(resultName, out resultValue))
                {
                    return PluginAssistance.CumulateMemory(resultValue,
                        false, ParameterAccessibility.Readable);
                }
            }
            return null;
        }

        /// <summary>
        /// Converts the new received values of a measurement to their logical description.
        /// </summary>
        /// <param name="rapidProMem">The running runtime variables from the measurement.</param>
        /// <param name="node">The WorkingNode object which contains the runtime values.</param>
        /// <param name="measurementType">The measurement type which dependes on the module (only Module).</param>
        public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node, string measurementType)
        {
            // Any null argument leaves the working data untouched.
            if (rapidProMem == null || node == null || measurementType == null)
            {
                return;
            }
            if (measurementType.StartsWith("SelfTest"))
            {
                string resultName = (measurementType == "SelfTest2") ? "Selftest Result 2" :
                    "Selftest Result 1";
                IWorkingNode monitoringNode;
                if (node.TryGetNode("System Monitoring", out monitoringNode))
                {
                    // Monitoring parameters are refreshed from the received memory before the
                    // result is read, so the check below sees the new value.
                    PluginAssistance.UpdateMonitoringParameters(rapidProMem, monitoringNode);
                    IWorkingValue resultValue;
                    if (monitoringNode.TryGetValue(resultName, out resultValue))
                    {
                        IConsistentValue consistentValue = resultValue.ConsistentElement as IConsistentValue;
                        ItemRange<string> itemRange = resultValue.Range as ItemRange<string>;
                        if (itemRange != null && consistentValue != null)
                        {
                            // The first range entry counts as passed and the last as failed. Any
                            // other value means the self-test has not produced a final result.
                            int passedIndex = 0;
                            int failedIndex = itemRange.List.Count - 1;
                            string trimmedValue = consistentValue.Value.ToString();
                            if ((trimmedValue != itemRange.List[passedIndex]) &&
                                (trimmedValue != itemRange.List[failedIndex]))
                            {
                                // Data model events for this measurement type are turned off only
                                // while the result is neither passed nor failed.
                                node.FireCustomAction(new HWSystemDisableDataModelEvents(measurementType));
                            }
                        }
                    }
                }
            }
        }

        #endregion IMeasurementDataPluginBase methods

        #region Methods for user IConfigPlugin interface

        /// <summary>
        /// Returns the memory map for the configuration paramaters.
        /// This method is typically used during to start of the application on RapidPro
        /// in order to send all Configuration parameters to the RapidPro Unit.
        /// </summary>
        /// <param name="moduleBlock">The module block that must be fetched.</param>
        /// <returns>The memory block with the startup setup memory.</returns>
        public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
        {
            if (moduleBlock != null)
            {
                return PluginAssistance.CumulateMemory(moduleBlock.ConfigData,
                    false, ParameterAccessibility.Readable);
            }
            return null;
        }

        /// <summary>
        /// Instantiates the configuration data for the dedicated module block and its channels.
        /// </summary>
        /// <param name="moduleBlock">The module block that must be initialized.</param>
        public void InitConfigElement(IModuleBlock moduleBlock)
        {
            if (moduleBlock == null)
            {
                return;
            }
            IConsistentNode modulePropertiesNode = moduleBlock.Properties;
            uint variantNo = PluginAssistance.ExtractVariantNo(modulePropertiesNode);
            // Variant 0 means no usable variant was found, and the module block is left without
            // configuration data.
            if (variantNo != 0)
            {
                this.dataManager.UpdatePluginTextValues(moduleBlock, moduleBlock.ModulePosition.IsSingleUnit);
                this.dataManager.UpdateInversionAccess(moduleBlock, variantNo);
                // Configuration parameters are attached before UpdateRanges runs, because it looks
                // up the channels' Configuration\Filter_*_Items values and skips any channel where
                // they are missing.
                this.dataManager.AttachParameters(moduleBlock.ConfigData, "Configuration",
                    "Configuration", variantNo);
                IConsistentNode softwareTestNode = this.dataManager.EnsureSetupStructure(moduleBlock.ConfigData,
                    "System Monitoring", "Selftest\\Data", variantNo);
                // The self-test parameters go into the System Monitoring node before the buttons
                // are inserted there.
                this.dataManager.AttachParameters(softwareTestNode, "Selftest\\Data", variantNo);
                ActionButton.Insert(softwareTestNode, "SelftestButton 1",
                    "SelfTest1", ProcessorState.Initialized);
                ActionButton.Insert(softwareTestNode, "SelftestButton 2",
                    "SelfTest2", ProcessorState.Initialized);
                UpdateRanges(moduleBlock, modulePropertiesNode);
                // The migrate version is recorded last, once the whole structure for this variant
                // exists.
                PluginDataManager.UpdateConfigMigrateVersion(moduleBlock, pluginMigrateTable);
            }
        }

        /// <summary>
        /// Gets the RapidPro memory block array to be sent to the RapidPro unit.
        /// </summary>
        /// <param name="configData">The configuration tree stored in the module block.</param>
        /// <returns>The memory block with the setup memory.</returns>
        public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
        {
            return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        /// Initializes the configuration data after receiving new data from the RapidPro unit.
        /// </summary>
        /// <param name="rapidProMem">The received RapidPro units memory blocks.</param>
        /// <param name="configData">The configuration tree stored in the module block.</param>
        public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData)
        {
            if (configData == null)
            {
                return;
            }
            foreach (IConsistentNode child in configData.OfType<IConsistentNode>())
            {
                // Only the "Configuration" child and children whose names start with "Channel" are
                // refreshed from received memory. Other children keep their values.
                if (child.Name == "Configuration" ||
                    child.Name.StartsWith("Channel"))
                {
                    PluginAssistance.UpdateSetupParameters(rapidProMem, child);
                }
            }
        }
        #endregion Methods for user IConfigPlugin interface

        #region Methods for implementation of IConfigPlugin interface

        /// <summary>
        /// Returns the mounting parameters memory blocks for sending them to the RapidPro unit.
        /// </summary>
        /// <param name="HWModuleProperties">The mounting tree.</param>
        /// <returns>The memory blocks to be sent during initialization.</returns>
        public RapidProMemoryBlock[] GetMountingParameterMemory(IConsistentNode HWModuleProperties)
        {
            uint variantNo = PluginAssistance.ExtractVariantNo(HWModuleProperties);
            if (variantNo != 0)
            {
                // Mounting memory is only generated for a non-zero variant; otherwise null is
                // returned.
                return dataManager.GenerateMemoryMap("Mounting",
                    ParameterAccessibility.Readable, variantNo);
            }
            return null;
        }

        /// <summary>
        /// Maps the mounting tree to the appropriate RapidPro memory blocks for the module.
        /// </summary>
        /// <param name="mountingData">The mounting tree to be used as input.</param>
        /// <returns>The memory blocks to be sent during initialization.</returns>
        public RapidProMemoryBlock[] ConvertMountingParametersToModuleMem(IConsistentNode mountingData)
        {
            return PluginAssistance.CumulateMemory(mountingData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        /// Initializes the mounting topology description by a given memory package received from the RapidPro unit.
        /// </summary>
        /// <param name="memory">The memory blocks received from RapidPro.</param>
        /// <param name="HWModuleProperties">The mounting tree to be initialized.</param>
        public void InitMountingParameters(RapidProMemoryBlock[] memory, IConsistentNode HWModuleProperties)
        {
            if (HWModuleProperties == null)
            {
                return;
            }
            uint variantNo = PluginAssistance.ExtractVariantNo(HWModuleProperties);
            if (variantNo != 0)
            {
                // The mounting node is created or versioned against the mounting migrate version,
                // so that parameters are attached to a node of the current layout.
                IConsistentNode mountingNode = dataManager.EnsureVersionSetupStructure(HWModuleProperties,
                    "Mounting Parameters", "Mounting", variantNo,
                    pluginMigrateTable.MountingParameters);
                dataManager.AttachParameters(mountingNode, "Mounting", variantNo);
                // Values received from the unit are applied after the parameters are attached, so
                // every parameter exists before it is filled.
                PluginAssistance.UpdateSetupParameters(memory, mountingNode);
            }
        }
        #endregion Methods for implementation of IConfigPlugin interface

        // Additional methods used for setting up data description
        #region Further Pack and Tidy methods
        /// <summary>
        /// Transforms self_test results (input string) to byte (output) for sending it to RapidPro
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackSelftestResult(
            string input, ref byte output, IConsistentValue paramValue)
        {
            // The range must be an ItemRange<string>; any other range leaves range null and
            // IndexOf throws.
            ItemRange<string> range = paramValue.Range as ItemRange<string>;
            int index = range.List.IndexOf(input);
            // An input not found in the range list packs as 3, the index of the fourth entry.
            // TidySelftestResult maps every byte above 2 back to that same entry, so both
            // directions agree on it.
            output = (index >= 0) ? (byte)index : (byte)3;
        }

        /// <summary>
        /// Transforms self_test results (input byte) to string for applications use
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidySelftestResult(
            byte input, ref string output, IConsistentValue paramValue)
        {
            ItemRange<string> range = paramValue.Range as ItemRange<string>;
            if (range != null)
            {
                // Bytes 0 to 2 select the matching range entry and everything else selects entry
                // 3. The range list therefore needs at least four entries.
                output = (input >= 0 && input <= 2) ? range.List[input] : range.List[3];
            }
        }

        /// <summary>
        /// Resets the self test result to its fourth range entry when the action is triggered.
        /// </summary>
        /// <param name="sender">The WorkingValue which is fired.</param>
        /// <param name="e">Optional event arguments (not used).</param>
        [Action(ActionTarget.OnChange)]
        public static void ActionSelftestResult(object sender, ActionEventArgs e)
        {
            IWorkingValue target = sender as IWorkingValue;
            if (target != null)
            {
                ItemRange<string> range = target.Range as ItemRange<string>;
                if (range != null)
                {
                    (target as IWorkingValueInternal).SetValue(range.List[3]);
                }
            }
        }

        /// <summary>
        /// Packs the CC196 version information into a byte for the target.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackCC196VersionInfo(int input, out byte output, IConsistentValue paramValue)
        {
            output = (byte)(input & 0x15);
        }

        /// <summary>
        /// Converts the CC196 version information byte into an integer.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidyCC196VersionInfo(byte input, out int output, IConsistentValue paramValue)
        {
            output = input;
        }

        /// <summary>
        /// Packs the number of FIR filter sets into a byte for the target.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackFirSetCount(int input, out byte output, IConsistentValue paramValue)
        {
            output = (byte)input;
        }

        /// <summary>
        /// Converts the number of FIR filter sets, limited to the range of the parameter.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidyFirSetCount(byte input, out int output, IConsistentValue paramValue)
        {
            int inputValue = input;
            MinMaxRange<int> range = paramValue.Range as MinMaxRange<int>;
            if (range != null)
            {
                // The byte is clamped to the parameter range. For example, with a range of 1 to
                // 10, a received 12 becomes 10 and 0 becomes 1. Without a MinMaxRange<int> the raw
                // byte is kept.
                if (inputValue < range.MinValue)
                {
                    inputValue = range.MinValue;
                }
                else if (inputValue > range.MaxValue)
                {
                    inputValue = range.MaxValue;
                }
            }
            output = inputValue;
        }

        /// <summary>
        /// Packs the input gain as its index in the gain list.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackInputGain(int input, out byte output, IConsistentValue paramValue)
        {
            output = 0;
            // A gain that is not in the list packs as index 0. The cast throws if the range is not
            // an ItemRange<int>.
            int index = ((ItemRange<int>)paramValue.Range).List.IndexOf(input);
            if (index != -1)
            {
                output = (byte)index;
            }
        }

        /// <summary>
        /// Converts the gain list index into the input gain.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidyInputGain(byte input, out int output, IConsistentValue paramValue)
        {
            output = 0;
            ItemRange<int> gainList = ((ItemRange<int>)paramValue.Range);
            // An index beyond the gain list decodes as gain 0, not as the first list entry.
            if ((input >= 0) && (input < gainList.List.Count))
            {
                output = gainList.List[input];
            }
        }

        /// <summary>
        /// Packs the FIR filter orders into a byte array.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackFirOrder(string[] input, ref byte[] output, IConsistentValue paramValue)
        {
            if (input == null)
            {
                return;
            }
            // The output is always 10 bytes. Positions after the last given order stay 0.
            output = new byte[10];
            int index = 0;
            foreach (string current in input)
            {
                // Each order string must parse as 0 to 255. Otherwise Convert.ToByte throws.
                output[index] = Convert.ToByte(current, CultureInfo.InvariantCulture);
                index++;
            }
        }

        /// <summary>
        /// Converts the FIR filter order bytes into strings.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidyFirOrder(byte[] input, ref string[] output, IConsistentValue paramValue)
        {
            if (input == null)
            {
                return;
            }
            int index = 0;
            output = new string[input.Length];
            foreach (byte current in input)
            {
                output[index] = current.ToString(CultureInfo.InvariantCulture);
                index++;
            }
        }

        /// <summary>
        /// Packs up to ten FIR filter frequencies as 16 bit values into a byte array.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackFirFreq(string[] input, ref byte[] output, IConsistentValue paramValue)
        {
            if (input == null)
            {
                return;
            }
            // Ten 16-bit slots take 20 bytes. BitConverter uses the machine byte order, which is
            // low byte first on the usual .NET Framework platforms, so "250" becomes FA 00.
            output = new byte[20];
            ushort[] inputFreq = new ushort[10];
            byte[] buffer = new byte[20];
            for (int index = 0; index < 10; index++)
            {
                inputFreq[index] = ushort.MaxValue;
                // Slots beyond the given strings are not copied into the buffer, so their bytes
                // stay 0.
                if (index < input.Length)
                {
                    // Each frequency must parse as 0 to 65535. Otherwise Convert.ToUInt16 throws.
                    inputFreq[index] = Convert.ToUInt16(input[index], CultureInfo.InvariantCulture);
                    BitConverter.GetBytes(inputFreq[index]).CopyTo(buffer, 2 * index);
                }
            }
            buffer.CopyTo(output, 0);
        }

        /// <summary>
        /// Converts ten 16 bit FIR filter frequencies from a byte array into strings.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidyFirFreq(byte[] input, ref string[] output, IConsistentValue paramValue)
        {
            if (input == null)
            {
                return;
            }
            output = new string[10];
            ushort[] frequencies = new ushort[10];
            for (int index = 0; index < 10; index++)
            {
                frequencies[index] = ushort.MaxValue;
                // A slot needs two whole bytes. A short array reads the missing slots as 65535.
                if ((2 * index + 1) < input.Length)
                {
                    frequencies[index] = BitConverter.ToUInt16(input, 2 * index);
                }
                output[index] = frequencies[index].ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Packs the FIR filter set names into a byte array of ten 20 byte entries.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void PackFirSetString(string[] input, ref byte[] output, IConsistentValue paramValue)
        {
            if (input == null)
            {
                return;
            }
            int index = 0;
            // The output holds 10 names of 20 bytes each, 200 bytes in all. Unused entries and the
            // tail of short names stay 0.
            output = new byte[200];
            byte[][] buffer = new byte[10][];
            foreach (string current in input)
            {
                buffer[index] = new byte[20];
                for (int charCount = 0; charCount < current.Length; charCount++)
                {
                    // A name keeps at most 19 characters, and byte 19 is forced to 0 so every
                    // entry ends with a terminator.
                    if ((charCount == 19) && (current[charCount] != 0))
                    {
                        buffer[index][charCount] = 0;
                        break;
                    }
                    // Only the low byte of each char is stored. For example, "ABC" becomes 41 42
                    // 43 followed by zeros.
                    buffer[index][charCount] = (byte)current[charCount];
                    if (current[charCount] == 0)
                    {
                        break;
                    }
                }
                buffer[index].CopyTo(output, 20 * index);
                index++;
            }
        }

        /// <summary>
        /// Converts a byte array of ten 20 byte entries into the FIR filter set names.
        /// </summary>
        /// <param name="input">the input value</param>
        /// <param name="output">the output value</param>
        /// <param name="paramValue">the parameter value</param>
        public static void TidyFirSetString(byte[] input, out string[] output, IConsistentValue paramValue)
        {
            output = new string[10];
            byte[] buffer = new byte[20];
            for (int index = 0; index < 10; index++)
            {
                StringBuilder name = new StringBuilder();
                // The input must hold at least 200 bytes, or Array.Copy throws.
                Array.Copy(input, index * 20, buffer, 0, 20);
                for (int charCount = 0; charCount < 20; charCount++)
                {
                    // A name ends at its first 0 byte. An entry that starts with 0 yields an empty
                    // string.
                    if (buffer[charCount] == 0)
                    {
                        break;
                    }
                    name.Append(Convert.ToChar(buffer[charCount]));
                }
                output[index] = name.ToString();
            }
        }
        #endregion Further Pack and Tidy methods

        #region Implementation of IConfigPlugin specific methods

        /// <summary>
        /// Updates range of FIR filter list. Takes FIR settings from topology.
        /// </summary>
        /// <param name="pluginBlock">the PluginBlock</param>
        /// <param name="topology">The Topology.</param>
        private static void UpdateRanges(IModuleBlock pluginBlock, IConsistentNode topology)
        {
            List<IModuleChannel> localChannels = new List<IModuleChannel>(pluginBlock.Channels);

            if (topology != null)
            {
                foreach (IModuleChannel iModulechannel in localChannels)
                {
                    bool operational = true;
                    string subTree = "Mounting Parameters\\Channel " +
                        iModulechannel.ChannelNo.ToString(CultureInfo.InstalledUICulture);

                    IConsistentValue firSetCountParam;
                    IConsistentValue firOrderParam;
                    IConsistentValue firFreqLowParam;
                    IConsistentValue firFreqMidParam;
                    IConsistentValue firFreqUpParam;
                    IConsistentValue firSetStringParam;

                    // The &= makes every lookup run. If any one of them fails, the channel's
                    // filter lists are left unchanged.
                    operational &= topology.TryGetValue(
                        subTree + "\\FirSetCount", out firSetCountParam);
                    operational &= topology.TryGetValue(
                        subTree + "\\FirOrder", out firOrderParam);
                    operational &= topology.TryGetValue(
                        subTree + "\\FirCutoffLowFreq", out firFreqLowParam);
                    operational &= topology.TryGetValue(
                        subTree + "\\FirMiddleFreq", out firFreqMidParam);
                    operational &= topology.TryGetValue(
                        subTree + "\\FirCutoffUpperFreq", out firFreqUpParam);
                    operational &= topology.TryGetValue(
                        subTree + "\\FirSetString", out firSetStringParam);

                    // check refs for filter lists
                    IConsistentValue filterAListRef;
                    IConsistentValue filterBListRef;
                    IConsistentValue filterCListRef;
                    IConsistentNode channelConfig = iModulechannel.ConfigData;
                    operational &= channelConfig.TryGetValue("Configuration\\Filter_A_Items",
                        out filterAListRef);
                    operational &= channelConfig.TryGetValue("Configuration\\Filter_B_Items",
                        out filterBListRef);
                    operational &= channelConfig.TryGetValue("Configuration\\Filter_C_Items",
                        out filterCListRef);

                    if (operational)
                    {
                        string[] freqLow = (string[])firFreqLowParam.Value;
                        string[] freqMid = (string[])firFreqMidParam.Value;
                        string[] freqUpp = (string[])firFreqUpParam.Value;
                        string[] order = (string[])firOrderParam.Value;
                        string[] setString = (string[])firSetStringParam.Value;

                        // determine the lowest number of filters which we can support
                        int[] setEntries = new int[] { freqLow.Length, freqMid.Length,
                            freqUpp.Length, order.Length, setString.Length,
                            (int)firSetCountParam.Value , 10 };

                        // determine lowest number of set filters
                        Array.Sort(setEntries);
                        int setFilterCount = setEntries[0];

                        string[] filterList = new string[10];
                        for (int index = 0; index < setFilterCount; index++)
                        {
                            StringBuilder filterEntry =
                                new StringBuilder(String.Empty);
                            // Fixed column widths line the entries up. For example, "1 :" is
                            // padded to 5 characters and each frequency snippet to 14.
                            filterEntry.AppendFormat("{0,-5:s}",
                                ((index + 1).ToString(CultureInfo.
                                InvariantCulture) + " :"));
                            filterEntry.AppendFormat("{0,-14:s}",
                                BuildTextSnippet(" Fc1: ",
                                freqLow[index], ",", "Hz"));
                            filterEntry.AppendFormat("{0,-14:s}",
                                BuildTextSnippet(" Fce: ",
                                freqMid[index], ",", "Hz"));
                            filterEntry.AppendFormat("{0,-14:s}",
                                BuildTextSnippet(" Fc2: ",
                                freqUpp[index], ",", "Hz"));
                            filterEntry.AppendFormat("{0,-11:s}",
                                BuildTextSnippet(" order: ",
                                order[index], ",", String.Empty));
                            filterEntry.AppendFormat(" {0}", setString[index]);

                            filterList[index] = filterEntry.ToString();
                        }

                        // Slots from the usable count up to 10 get a placeholder, so every list
                        // always has ten entries.
                        for (int index = setFilterCount; index < 10; index++)
                        {
                            filterList[index] = String.Format("{0,-5:s} : Not used " +
                                "(no FIR filter coefficients programmed)",
                                (index + 1).ToString(CultureInfo.InvariantCulture));
                        }

                        // init all three filter lists with the same filter list
                        RangeUpdater<string>.Initialize(filterAListRef,
                            new ItemRange<string>(filterList));
                        RangeUpdater<string>.Initialize(filterBListRef,
                            new ItemRange<string>(filterList));
                        RangeUpdater<string>.Initialize(filterCListRef,
                            new ItemRange<string>(filterList));
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates identifier and value
        /// </summary>
        /// <param name="identifier">the identifier</param>
        /// <param name="value">the value to concat</param>
        /// <param name="separator">the separator to be placed before the value</param>
        /// <param name="unit">the optional unit to be appended </param>
        /// <returns>a string containing identifier and value</returns>
        private static string BuildTextSnippet
            (string identifier, string value, string separator, string unit)
        {
            StringBuilder result = new StringBuilder(identifier);
            Int32 number = 0;
            // Values that are non-numeric, zero or negative are shown as "--" without the unit.
            // The separator is always appended.
            if (Int32.TryParse(value, out number) && (number > 0))
            {
                result.Append(value);
                result.Append(unit);
            }
            else
            {
                result.Append("--");
            }
            result.Append(separator);
            return result.ToString();
        }
        #endregion Implementation of IConfigPlugin specific methods
    }
}
