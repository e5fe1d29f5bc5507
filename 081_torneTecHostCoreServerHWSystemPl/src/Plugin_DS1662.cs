using System;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The plugin for DS1662
    /// </summary>
    [HWSystemPlugin("Module block plugin", "Description", 0)]
    public class DS1662Plugin :
        IHWModulePlugin,
        IConfigPluginBase,
        IMeasurementDataPluginBase,
        IVersionCompare
    {
        /// <summary>
        /// Identifier of the supported module
        /// </summary>
        private static string identifier = "DS1662";

        /// <summary>
        /// One migrate entry per branch, passed positionally; the fourth entry repeats the port
        /// migrate name, so the order must stay aligned with the table's constructor parameters.
        /// Only MountingParameters is read in this class.
        /// </summary>
        private static PluginMigrateTable pluginMigrateTable = new PluginMigrateTable(new NodeMigrateInfo(1, "DefaultModuleMigrate"),
                                                                                      new NodeMigrateInfo(1, "DefaultChannelMigrate"),
                                                                                      new NodeMigrateInfo(1, "DefaultPortMigrate"),
                                                                                      new NodeMigrateInfo(1, "DefaultPortMigrate"),
                                                                                      new NodeMigrateInfo(1, "DefaultMountingMigrate"));

        private PluginDataManager dataManager;

        /// <summary>
        /// Constructor
        /// </summary>
        public DS1662Plugin()
        {
            // The manager is keyed by the module identifier and reads its localized texts from the
            // DS1662 resource set, so every tree built below depends on both.
            this.dataManager = new PluginDataManager(identifier, DS1662ResX.ResourceManager);
        }

        /// <summary>
        /// Provides version information of this plugin
        /// </summary>
        public string RequiredVersion
        {
            get
            {
                // The required version is looked up by the same identifier that keys the data
                // manager.
                return RequiredVersionTable.GetVersionInfo(identifier);
            }
        }

        /// <summary>
        /// Modifies relevant module values after opening project and determining attributes
        /// </summary>
        /// <param name="module">Interface to the module</param>
        /// <param name="inventoryData">Attributes of module to be initialized</param>
        /// <returns>attributes of module with modified structure</returns>
        public HWModuleInitParameter InitHWModule(IHWModule module, HWModuleInitParameter inventoryData)
        {
            // Returning null leaves the inventory attributes unmodified; this module needs no
            // structural change after a project opens.
            return null;
        }

        /// <summary>
        /// Set values of a module to default configuration
        /// </summary>
        /// <param name="configurationData">Interface to default configuration</param>
        /// <param name="position">Module position of the respective module</param>
        public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
        {
            // Defaults are generated only for the "System Monitoring" branch of the module's
            // variant and copied into the configuration node.
            PluginAssistance.SynchronizeCoreValues(this.dataManager.GenerateParameters("System Monitoring", position.Variant), configurationData);
        }

        /// <summary>
        /// Returns memory blocks of measurement actions 
        /// </summary>
        /// <param name="channel">Channel of measurement action</param>
        /// <param name="measurementType">Type of measurement (measurement action) that will be used</param>
        /// <param name="position">Module position of the respective module</param>
        /// <returns>Memory blocks of measurement actions</returns>
        public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            // This module defines no measurement actions, so there is never a memory block to
            // return here.
            return null;
        }

        /// <summary>
        /// Activates or deactivates a measurement action 
        /// </summary>
        /// <param name="channel">The channel object, if there are channels</param>
        /// <param name="memoryBlock">Memory block of measurement action</param>
        /// <param name="measurementType">Type of measurement (measurement action) that will be used</param>
        /// <param name="enable">true if enabled, false if disabled</param>
        /// <param name="position">Module position of the respective module</param>
        public RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position)
        {
            // No measurement action exists to enable or disable, so the result is always null
            // whatever the enable flag.
            return null;
        }

        /// <summary>
        /// Returns memory blocks necessary for accessing the data acquired by measurements
        /// </summary>
        /// <param name="channel">Channel of measurement action</param>
        /// <param name="measurementType">Type of measurement action</param>
        /// <param name="position">Module position of the respective module</param>
        /// <returns>Cumulated memory block</returns>
        public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            // A null measurement type yields no memory rather than an exception.
            if (measurementType == null)
            {
                return null;
            }

            // Monitoring data lives at module level only; a call for a specific channel falls
            // through to null.
            if (measurementType == "System Monitoring" && channel == null)
            {
                // The false flag and Readable access select the read-only monitoring values of the
                // variant for cumulation.
                return PluginAssistance.CumulateMemory(this.dataManager.GenerateParameters("System Monitoring", position.Variant),
                                                       false,
                                                       ParameterAccessibility.Readable);
            }

            // Any other measurement type is unsupported and gets no memory.
            return null;
        }

        /// <summary>
        /// Converts memory block read out in RapidPro to a presentable format
        /// </summary>
        /// <param name="rapidProMem">Cumulated measurement data memory blocks</param>
        /// <param name="node">Working node parent element, i.e. channel, module</param>
        /// <param name="measurementType">Type of measurement action</param>
        public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node, string measurementType)
        {
            // Any missing argument makes this a no-op, so a partial read leaves the working tree
            // unchanged.
            if (rapidProMem == null || node == null || measurementType == null)
            {
                return;
            }

            IWorkingNode monitoring;

            // Conversion only happens when the node actually has a "System Monitoring" child;
            // otherwise nothing is updated.
            if (measurementType == "System Monitoring" && node.TryGetNode("System Monitoring", out monitoring))
            {
                // The module-level monitoring values are updated first, then each channel sub-node
                // in turn.
                PluginAssistance.UpdateMonitoringParameters(rapidProMem, monitoring);

                foreach (IWorkingElement element in monitoring)
                {
                    // Only children whose names start with "Channel" are treated as nodes; the
                    // cast would fail for a plain value with such a name.
                    if (element.Name.StartsWith("Channel"))
                    {
                        PluginAssistance.UpdateMonitoringParameters(rapidProMem, (IWorkingNode)element);
                    }
                }
            }
        }

        /// <summary>
        /// Returns cumulated memory blocks of parameters in configuration branch
        /// </summary>
        /// <param name="moduleBlock">Interface to GeneralConfigBlock</param>
        /// <returns>Cumulated memory block</returns>
        public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
        {
            // Config memory is cumulated read-only here, in contrast to the read-writable
            // cumulation in ConvertConfigParametersToModuleMem.
            return moduleBlock != null
                ? PluginAssistance.CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable)
                : null;
        }

        /// <summary>
        /// Creates a common tree structure for every module 
        /// </summary>
        /// <param name="moduleBlock">Interface to ModuleBlock</param>
        public void InitConfigElement(IModuleBlock moduleBlock)
        {
            if (moduleBlock == null)
            {
                return;
            }

            // A variant number of 0 means none could be extracted from the properties, and the
            // tree is then left unbuilt.
            uint variantNo = PluginAssistance.ExtractVariantNo(moduleBlock.Properties);

            if (variantNo != 0)
            {
                // Texts and inversion access are updated before parameters are attached, so
                // attached parameters see the current texts.
                this.dataManager.UpdatePluginTextValues(moduleBlock, moduleBlock.ModulePosition.IsSingleUnit);
                this.dataManager.UpdateInversionAccess(moduleBlock, variantNo);

                this.dataManager.AttachParameters(moduleBlock.ConfigData, "Configuration", "Configuration", variantNo);
                // The monitoring node must exist before its parameters can be attached to it.
                IConsistentNode monitoring = this.dataManager.EnsureSetupStructure(moduleBlock.ConfigData, "System Monitoring", "System Monitoring", variantNo);
                this.dataManager.AttachParameters(monitoring, "System Monitoring", variantNo);

                // Stamping the migrate version comes last, after the full structure is in place.
                PluginDataManager.UpdateConfigMigrateVersion(moduleBlock, pluginMigrateTable);
            }
        }

        /// <summary>
        /// Cumulation of Configuration Information
        /// </summary>
        /// <param name="configData">Tree representation of the configuration data to be cumulated</param>
        /// <returns>Cumulated memory blocks</returns>
        public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
        {
            // The true flag and ReadWritable access select the writable configuration values for
            // sending to the module.
            return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        ///  Splits RAPID Pro Memory to parameter properties of the module block
        /// </summary>
        /// <param name="rapidProMem">Cumulated memory block</param>
        /// <param name="configData">Interface to ConfigData branch Node</param>
        public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData)
        {
            // A null target node skips the update; null memory is passed on unchecked.
            if (configData == null)
            {
                return;
            }

            PluginAssistance.UpdateSetupParameters(rapidProMem, configData);
        }

        /// <summary>
        /// Returns cumulated memory blocks of parameters in mounting branch
        /// </summary>
        /// <param name="HWModuleProperties">Interface to mounting branch</param>
        /// <returns>Cumulated memory block</returns>
        public RapidProMemoryBlock[] GetMountingParameterMemory(IConsistentNode HWModuleProperties)
        {
            // Without a valid variant number no mounting memory map can be generated, so null is
            // returned.
            uint variantNo = PluginAssistance.ExtractVariantNo(HWModuleProperties);

            if (variantNo != 0)
            {
                // The mounting map is generated from the variant's definitions, not from an
                // existing tree.
                return this.dataManager.GenerateMemoryMap("Mounting", ParameterAccessibility.Readable, variantNo);
            }

            return null;
        }

        /// <summary>
        ///  Splits RAPID Pro Memory to parameter properties of the mounting branch
        /// </summary>
        /// <param name="mountingData">Node of mounting branch the memory blocks will be assigned to</param>
        /// <returns>Cumulated memory block</returns>
        public RapidProMemoryBlock[] ConvertMountingParametersToModuleMem(IConsistentNode mountingData)
        {
            // Mounting values are cumulated with the same writable settings as the configuration
            // branch.
            return PluginAssistance.CumulateMemory(mountingData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        /// Builds a tree structure for mounting parameters
        /// </summary>
        /// <param name="memory">All memory blocks to be converted</param>
        /// <param name="HWModuleProperties">Tree structure root</param>
        public void InitMountingParameters(RapidProMemoryBlock[] memory, IConsistentNode HWModuleProperties)
        {
            if (HWModuleProperties == null)
            {
                return;
            }

            // As elsewhere, variant 0 leaves the mounting branch untouched.
            uint variantNo = PluginAssistance.ExtractVariantNo(HWModuleProperties);

            if (variantNo != 0)
            {
                // The mounting node is created or migrated using the mounting entry of the migrate
                // table before parameters are attached.
                IConsistentNode mountingParameters = this.dataManager.EnsureVersionSetupStructure(HWModuleProperties, "Mounting Parameters", "Mounting", variantNo, pluginMigrateTable.MountingParameters);
                this.dataManager.AttachParameters(mountingParameters, "Mounting", variantNo);
                // Values read from the module are applied only after the structure and parameters
                // exist.
                PluginAssistance.UpdateSetupParameters(memory, mountingParameters);
            }
        }

        /// <summary>
        /// Method Node4BatchSelect from .aml file transferred to IConsistentValue for bit-specific manipulation (Channel 1 and 2)
        /// </summary>
        /// <param name="input">Bit value as input</param>
        /// <param name="output">Byte value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "Output byte array needs to be redefined.")]
        public static void PackClampingVoltage(string input, ref byte[] output, IConsistentValue actualValue)
        {
            if (input == null)
            {
                return;
            }

            // Only the exact string "equipped" maps to 0x0000; any other text, including a
            // different casing, packs as 0xFFFF.
            if (input == "equipped")
            {
                output = new byte[2] { 0, 0 };
            }
            else
            {
                // 0xFFFF is the value TidyClampingVoltage reads back as "not equipped".
                output = new byte[2] { 0xFF, 0xFF };
            }
        }

        /// <summary>
        /// Method Node4MaxAmperageClampingV1 from .aml file transferred to IConsistentValue for bit-specific manipulation (Channel1 and 2)
        /// </summary>
        /// <param name="input">Byte value as input</param>
        /// <param name="output">String value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "Output string needs to be redefined.")]
        public static void TidyClampingVoltage(byte[] input, ref string output, IConsistentValue actualValue)
        {
            if (input == null)
            {
                return;
            }

            // Only both bytes being 0xFF means "not equipped"; any other pattern reads as
            // "equipped". Fewer than two bytes would throw.
            if (input[0] == 0xFF && input[1] == 0xFF)
            {
                output = "not equipped";
            }
            else
            {
                output = "equipped";
            }
        }

        /// <summary>
        /// Method MaxAmperage from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Bit value as input</param>
        /// <param name="output">Byte value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "Output byte array needs to be redefined.")]
        public static void PackMaxAmperage(double input, ref byte[] output, IConsistentValue actualValue)
        {
            // The maximum current is derived from solder bridges when read, so packing always
            // writes zeros.
            output = new byte[2] { 0, 0 };
        }

        /// <summary>
        /// Method RangeConverter from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Byte value as input</param>
        /// <param name="output">UInt value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "Output double needs to be redefined.")]
        public static void TidyMaxAmperage(byte[] input, ref double output, IConsistentValue actualValue)
        {
            // The channel is taken from the grandparent node name; without that chain the output
            // is left unchanged.
            if (input == null || actualValue == null || actualValue.Parent == null || actualValue.Parent.Parent == null || actualValue.Parent.Parent.Name == null)
            {
                return;
            }

            // Channels 1 and 2 share one table and 3 and 4 another; each channel reads its own
            // bits. Unknown names leave output unchanged.
            switch (actualValue.Parent.Parent.Name)
            {
                case "Channel 1":
                    byte solderBridgeDescCh1 = GetSolderBridgeDescCh1(input);
                    output = GetMaxAmperageCh12(solderBridgeDescCh1);
                    break;
                case "Channel 2":
                    byte solderBridgeDescCh2 = GetSolderBridgeDescCh2(input);
                    output = GetMaxAmperageCh12(solderBridgeDescCh2);
                    break;
                case "Channel 3":
                    byte solderBridgeDescCh3 = GetSolderBridgeDescCh3(input);
                    output = GetMaxAmperageCh34(solderBridgeDescCh3);
                    break;
                case "Channel 4":
                    byte solderBridgeDescCh4 = GetSolderBridgeDescCh4(input);
                    output = GetMaxAmperageCh34(solderBridgeDescCh4);
                    break;
                case "Channel 5":
                case "Channel 6":
                    // Channels 5 and 6 have no solder-bridge bits and always report a fixed value.
                    output = 1.1;
                    break;
            }
        }

        /// <summary>
        /// Method ClampVoltage from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Bit value as input</param>
        /// <param name="output">Byte value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "Output byte array needs to be redefined.")]
        public static void PackClampVoltage(double input, ref byte[] output, IConsistentValue actualValue)
        {
            // Clamping voltage is derived on read, so packing always writes zeros.
            output = new byte[2] { 0, 0 };
        }

        /// <summary>
        /// Method RangeConverter from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Byte value as input</param>
        /// <param name="output">UInt value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "Output double needs to be redefined.")]
        public static void TidyClampVoltage(byte[] input, ref double output, IConsistentValue actualValue)
        {
            // Same guard and grandparent lookup as TidyMaxAmperage.
            if (input == null || actualValue == null || actualValue.Parent == null || actualValue.Parent.Parent == null || actualValue.Parent.Parent.Name == null)
            {
                return;
            }

            switch (actualValue.Parent.Parent.Name)
            {
                case "Channel 1":
                    byte solderBridgeDescCh1 = GetSolderBridgeDescCh1(input);
                    output = GetClampingVoltageCh12(solderBridgeDescCh1);
                    break;
                case "Channel 2":
                    byte solderBridgeDescCh2 = GetSolderBridgeDescCh2(input);
                    output = GetClampingVoltageCh12(solderBridgeDescCh2);
                    break;
                case "Channel 3":
                    byte solderBridgeDescCh3 = GetSolderBridgeDescCh3(input);
                    output = GetClampingVoltageCh34(solderBridgeDescCh3);
                    break;
                case "Channel 4":
                    byte solderBridgeDescCh4 = GetSolderBridgeDescCh4(input);
                    output = GetClampingVoltageCh34(solderBridgeDescCh4);
                    break;
                case "Channel 5":
                case "Channel 6":
                    // Channels 5 and 6 have a fixed clamping voltage with no bits read.
                    output = 45;
                    break;
            }
        }

        /// <summary>
        /// Method InnerResistance from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Bit value as input</param>
        /// <param name="output">Byte value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#", Justification = "Output byte array needs to be redefined.")]
        public static void PackInnerResistance(double input, ref byte[] output, IConsistentValue actualValue)
        {
            // Inner resistance is derived on read, so packing always writes zeros.
            output = new byte[2] { 0, 0 };
        }

        /// <summary>
        /// Method RangeConverter from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Byte value as input</param>
        /// <param name="output">UInt value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "Output double needs to be redefined.")]
        public static void TidyInnerResistance(byte[] input, ref double output, IConsistentValue actualValue)
        {
            // Same guard and grandparent lookup as TidyMaxAmperage.
            if (input == null || actualValue == null || actualValue.Parent == null || actualValue.Parent.Parent == null || actualValue.Parent.Parent.Name == null)
            {
                return;
            }

            switch (actualValue.Parent.Parent.Name)
            {
                case "Channel 1":
                    byte solderBridgeDescCh1 = GetSolderBridgeDescCh1(input);
                    output = GetInnerResistanceCh12(solderBridgeDescCh1);
                    break;
                case "Channel 2":
                    byte solderBridgeDescCh2 = GetSolderBridgeDescCh2(input);
                    output = GetInnerResistanceCh12(solderBridgeDescCh2);
                    break;
                case "Channel 3":
                    byte solderBridgeDescCh3 = GetSolderBridgeDescCh3(input);
                    output = GetInnerResistanceCh34(solderBridgeDescCh3);
                    break;
                case "Channel 4":
                    byte solderBridgeDescCh4 = GetSolderBridgeDescCh4(input);
                    output = GetInnerResistanceCh34(solderBridgeDescCh4);
                    break;
                case "Channel 5":
                case "Channel 6":
                    // Channels 5 and 6 have a fixed inner resistance with no bits read.
                    output = 1000;
                    break;
            }
        }

        /// <summary>
        /// Method RangeConverterReverse from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Byte value as input</param>
        /// <param name="output">UInt value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "Output byte needs to be redefined.")]
        public static void PackActualTemperature(double input, ref byte[] output, IConsistentValue actualValue)
        {
            // Stored in sixteenths as a signed 16-bit value, e.g. 25.5 becomes 408 (0x0198).
            // Fractions below 1/16 are truncated toward zero.
            var u16 = (short)(input * 16);
            output = new byte[2];
            // BitConverter uses machine byte order, little-endian on the usual platform, so 408 is
            // written as 0x98, 0x01.
            output = BitConverter.GetBytes(u16);
        }

        /// <summary>
        /// Method RangeConverter from .aml file transferred to IConsistentValue for bit-specific manipulation
        /// </summary>
        /// <param name="input">Byte value as input</param>
        /// <param name="output">UInt value as output</param>
        /// <param name="actualValue">value controls memory allocation</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "Output double needs to be redefined.")]
        public static void TidyActualTemperature(byte[] input, ref double output, IConsistentValue actualValue)
        {
            // Reads the first two bytes as a signed value; negative temperatures survive the round
            // trip. A null or short array throws.
            var u16 = BitConverter.ToInt16(input, 0);
            // Inverse of the pack scale: 408 * 0.0625 = 25.5.
            output = Math.Round(u16 * 0.0625, 4);
        }

        /// <summary>
        /// Byte value indicating the resistance (all solder bridges of Channel 1 considered)
        /// </summary>
        /// <param name="input">complete input byte array</param>
        /// <returns>Byte value indicating resistance</returns>
        private static byte GetSolderBridgeDescCh1(byte[] input)
        {
            byte solderBridgeDescCh1;
            solderBridgeDescCh1 = 0;
            // Bits 0 to 2 of byte 0 give weights 8, 4 and 2, and bit 6 of byte 1 gives weight 1.
            // For example 0x03, 0x40 gives 8 + 4 + 1 = 13.
            solderBridgeDescCh1 += (byte)((input[0] & 0x1) != 0 ? 8 : 0);
            solderBridgeDescCh1 += (byte)((input[0] & 0x2) != 0 ? 4 : 0);
            solderBridgeDescCh1 += (byte)((input[0] & 0x4) != 0 ? 2 : 0);
            solderBridgeDescCh1 += (byte)((input[1] & 0x40) == 0 ? 0 : 1);
            return solderBridgeDescCh1;
        }

        /// <summary>
        /// Byte value indicating the resistance (all solder bridges of Channel 2 considered)
        /// </summary>
        /// <param name="input">complete input byte array</param>
        /// <returns>Byte value indicating resistance</returns>
        private static byte GetSolderBridgeDescCh2(byte[] input)
        {
            byte solderBridgeDescCh2 = 0;
            // Channel 2 uses bits 3 to 5 of byte 0 for weights 8, 4 and 2, and bit 7 of byte 1 for
            // weight 1.
            solderBridgeDescCh2 += (byte)((input[0] & 0x08) != 0 ? 8 : 0);
            solderBridgeDescCh2 += (byte)((input[0] & 0x10) != 0 ? 4 : 0);
            solderBridgeDescCh2 += (byte)((input[0] & 0x20) != 0 ? 2 : 0);
            solderBridgeDescCh2 += (byte)((input[1] & 0x80) == 0 ? 0 : 1);
            return solderBridgeDescCh2;
        }

        /// <summary>
        /// Byte value indicating the resistance (all solder bridges of Channel 3 considered)
        /// </summary>
        /// <param name="input">complete input byte array</param>
        /// <returns>Byte value indicating resistance</returns>
        private static byte GetSolderBridgeDescCh3(byte[] input)
        {
            byte solderBridgeDescCh3 = 0;
            // Only weights 8 and 4 exist for channel 3, so the result is always 0, 4, 8 or 12.
            solderBridgeDescCh3 += (byte)((input[0] & 0x40) != 0 ? 8 : 0);
            solderBridgeDescCh3 += (byte)((input[0] & 0x80) != 0 ? 4 : 0);
            return solderBridgeDescCh3;
        }

        /// <summary>
        /// Byte value indicating the resistance (all solder bridges of Channel 4 considered)
        /// </summary>
        /// <param name="input">complete input byte array</param>
        /// <returns>Byte value indicating resistance</returns>
        private static byte GetSolderBridgeDescCh4(byte[] input)
        {
            byte solderBridgeDescCh4 = 0;
            // Channel 4 reads bits 0 and 1 of byte 1 for weights 8 and 4, so the result is always
            // 0, 4, 8 or 12.
            solderBridgeDescCh4 += (byte)((input[1] & 0x01) != 0 ? 8 : 0);
            solderBridgeDescCh4 += (byte)((input[1] & 0x02) != 0 ? 4 : 0);
            return solderBridgeDescCh4;
        }

        /// <summary>
        /// Maximum current for Channel 1 and Channel 2
        /// </summary>
        /// <param name="eval">Byte value controlling the SelectableText display</param>
        /// <returns>Double value reflecting selected value</returns>
        private static double GetMaxAmperageCh12(byte eval)
        {
            // NaN marks any bridge combination not listed, for example 13.
            double maxAmperageVoltage = double.NaN;
            switch (eval)
            {
                // Descriptor 0 means the channel is not populated and reports zero current.
                case 0x00: maxAmperageVoltage = 0 /* Hardware does not support the channel */; break;

                case 0x08: maxAmperageVoltage = 2.2; break;
                case 0x0c: maxAmperageVoltage = 3.96; break;
                case 0x0e: maxAmperageVoltage = 5.28; break;

                // Descriptors with weight 1 set form a separate population from the 0x08, 0x0c and
                // 0x0e series.
                case 0x01: maxAmperageVoltage = 3; break;
                case 0x09: maxAmperageVoltage = 5.28; break;
            }

            return maxAmperageVoltage;
        }

        /// <summary>
        /// Maximum current for Channel 3 and Channel 4
        /// </summary>
        /// <param name="eval">Byte value controlling the SelectableText display</param>
        /// <returns>Double value reflecting selected value</returns>
        private static double GetMaxAmperageCh34(byte eval)
        {
            double maxAmperageVoltageChannel = double.NaN;
            switch (eval)
            {
                // Unlike channels 1 and 2, descriptor 0 is a valid fitted state here. Descriptor 4
                // is unlisted and gives NaN.
                case 0x00: maxAmperageVoltageChannel = 2.2; break;
                case 0x08: maxAmperageVoltageChannel = 3.96; break;
                case 0x0c: maxAmperageVoltageChannel = 5.28; break;
            }

            return maxAmperageVoltageChannel;
        }

        /// <summary>
        /// Clamping voltage for Channel 1 and Channel 2
        /// </summary>
        /// <param name="eval">Byte value controlling the SelectableText display</param>
        /// <returns>Double value reflecting selected value</returns>
        private static double GetClampingVoltageCh12(byte eval)
        {
            double clampingVoltage = double.NaN;
            switch (eval)
            {
                // An unsupported channel reports NaN, matching unlisted descriptors.
                case 0x00: clampingVoltage = double.NaN /* Hardware does not support the channel */; break;

                case 0x08: clampingVoltage = 70; break;
                case 0x0c: clampingVoltage = 70; break;
                case 0x0e: clampingVoltage = 70; break;

                case 0x01: clampingVoltage = 45; break;
                case 0x09: clampingVoltage = 45; break;
            }

            return clampingVoltage;
        }

        /// <summary>
        /// Clamping voltage for Channel 3 and Channel 4
        /// </summary>
        /// <param name="eval">Byte value controlling the SelectableText display</param>
        /// <returns>Double value reflecting selected value</returns>
        private static double GetClampingVoltageCh34(byte eval)
        {
            double clampingVoltage = double.NaN;
            switch (eval)
            {
                // Every listed descriptor gives the same voltage; only unlisted ones give NaN.
                case 0x00: clampingVoltage = 45; break;
                case 0x08: clampingVoltage = 45; break;
                case 0x0c: clampingVoltage = 45; break;
            }

            return clampingVoltage;
        }

        /// <summary>
        /// Inner Resistance for Channel 1 and Channel 2
        /// </summary>
        /// <param name="eval">Byte value controlling the SelectableText display</param>
        /// <returns>Double value reflecting selected value</returns>
        private static double GetInnerResistanceCh12(byte eval)
        {
            double resistance = double.NaN;
            switch (eval)
            {
                // An unsupported channel reports infinite resistance, unlike the NaN for unlisted
                // descriptors.
                case 0x00: resistance = double.PositiveInfinity /* Hardware does not support the channel */; break;

                case 0x08: resistance = 500; break;
                case 0x0c: resistance = 250; break;
                case 0x0e: resistance = 170; break;

                case 0x01: resistance = 350; break;
                case 0x09: resistance = 206; break;
            }

            return resistance;
        }

        /// <summary>
        /// Inner Resistance for Channel 3 and Channel 4
        /// </summary>
        /// <param name="eval">Byte value controlling the SelectableText display</param>
        /// <returns>Double value reflecting selected value</returns>
        private static double GetInnerResistanceCh34(byte eval)
        {
            double resistance = double.NaN;
            switch (eval)
            {
                // Descriptor 0 is a fitted state with its own resistance on these channels.
                case 0x00: resistance = 450; break;
                case 0x08: resistance = 225; break;
                case 0x0c: resistance = 153; break;
            }

            return resistance;
        }
    }

#if DS1662_OWN_CORE_TYPES // the shared plugin contract below is compiled once, in the plugin helpers (049's PluginInterface.cs)
    /// <summary>
    /// Core Value type
    /// </summary>
    public enum ConsistentCoreValueType
    {
        /// <summary>
        /// Type of data is unknown and might change with different versions
        /// </summary>
        None = 0,

        /// <summary>
        /// Type of data is an 32bit integer that results in a memory array of size 1
        /// </summary>
        CoreValueInt32ToByte = 1,

        /// <summary>
        /// Type of data is an 32bit integer that results in a memory array of size 4
        /// </summary>
        CoreValueInt32ToByteArray = 2,

        /// <summary>
        /// Type of data is an 32bit integer array and each value is represented by a 4byte array
        /// </summary>
        CoreValueInt32ArrayToByteArray = 3,

        /// <summary>
        /// Type of data is a 64bit floating point number that results in a byte array of size 1
        /// </summary>
        CoreValueDoubleToByte = 4,

        /// <summary>
        /// Type of data is a 64bit floating point number that results in a byte array of size 8
        /// </summary>
        CoreValueDoubleToByteArray = 5,

        /// <summary>
        /// Type of data is a 64bit floating point number array and each value is represented by a 8byte array
        /// </summary>
        CoreValueDoubleArrayToByteArray = 6,

        /// <summary>
        /// Type of data is a string that results in a array of the string length [NOT IMPLEMENTED]
        /// </summary>
        CoreValueStringToByte = 7,

        /// <summary>
        /// Type of data is a string that results in a array of 128 chars [NOT IMPLEMENTED]
        /// </summary>
        CoreValueStringToByteArray = 8,

        /// <summary>
        /// Type of data is a string that results in a array of the string length + 128 chars [NOT IMPLEMENTED]
        /// </summary>
        CoreValueStringArrayToByteArray = 9,

        /// <summary>
        /// Type of data is an 64bit integer that results in a memory array of size 1
        /// </summary>
        CoreValueUInt64ToByte = 10,

        /// <summary>
        /// Type of data is an 64bit integer that results in a memory array of size 8
        /// </summary>
        CoreValueUInt64ToByteArray = 11,

        /// <summary>
        /// Type of data is an 64bit integer array and each value is represented by a 8byte array
        /// </summary>
        CoreValueUInt64ArrayToByteArray = 12,

        /// <summary>
        /// Type of data is a byte/8bit that results in a memory array of size 1
        /// </summary>
        CoreValueBoolToByte = 13,

        /// <summary>
        /// Type of data is an 8bit array and each value is represented by a 1byte array
        /// </summary>
        CoreValueBoolArrayToByteArray = 14,
    }

    /// <summary>
    /// Possible types of hardware files that will be loaded from the resources
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Configuration and monitoring structure
        /// </summary>
        Configuration,

        /// <summary>
        /// I/O signal pin descriptions
        /// </summary>
        InOutCircuit
    }

    /// <summary>
    /// Generic interface which is used to describe and control the memory consumption
    /// </summary>
    /// <typeparam name="UserType">Type that is used to store the value in RAPID Pro for PC</typeparam>
    /// <typeparam name="HardwareType">Type that is used to store the value on the hardware</typeparam>
    public interface IConsistentCoreValue<UserType, HardwareType> :
        IConsistentValue,
        ICoreMemoryAllocation,
        ICoreParameterInformation
    {
        /// <summary>
        /// Pack method to convert a user type to a byte array
        /// </summary>
        ModifyMethod<UserType, HardwareType> PackModifier { get; }

        /// <summary>
        /// Tidy method to convert a byte array to user type
        /// </summary>
        ModifyMethod<HardwareType, UserType> TidyModifier { get; }
    }

    /// <summary>
    /// Provides core information about a map entry
    /// </summary>
    public interface IConsistentMapEntry : IConsistentValue
    {
        /// <summary>
        /// The used channel number
        /// </summary>
        string Channel { get; }

        /// <summary>
        /// Additional channel style
        /// </summary>
        string Style { get; }

        /// <summary>
        /// Flag that indicates if the tidy and pack methods take the identifier or if it is automatically generated
        /// </summary>
        bool AutoGenerate { get; }
    }

    /// <summary>
    /// Provides access to internal information to handle signal inversion
    /// </summary>
    public interface IConsistentSignalInversionAccess : IConsistentValue
    {
        /// <summary>
        /// Slot number of the signal
        /// </summary>
        uint Slot { get; }

        /// <summary>
        /// Pin number of the signal
        /// </summary>
        uint SlotPinNumber { get; }
    }

    /// <summary>
    /// Generic interface for memory allocation configuration options
    /// </summary>
    public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
    {
        /// <summary>
        /// Location a value is allocated at
        /// </summary>
        RapidProMemoryBlockLocation Location { get; set; }

        /// <summary>
        /// Cell number of the memory block the value will be located at
        /// </summary>
        uint CellBatch { get; set; }

        /// <summary>
        /// Creates a deep copy of this instance
        /// </summary>
        /// <returns>The duplicated object instance</returns>
        ICoreMemoryAllocation Duplicate();

        /// <summary>
        /// Creates a deep copy of this instance
        /// </summary>
        /// <param name="relativePlacement">Relative position of the duplication</param>
        /// <returns>The duplicated object instance</returns>
        ICoreMemoryAllocation Duplicate(int relativePlacement);

        /// <summary>
        /// Creates a shallow copy of this instance
        /// </summary>
        /// <returns>The shallow copied object instance</returns>
        ICoreMemoryAllocation ShallowCopy();
    }

    /// <summary>
    /// Interface used to get information about memory size and access type of a node element
    /// </summary>
    public interface ICoreParameterInformation
    {
        /// <summary>
        /// Type of the core value
        /// </summary>
        ConsistentCoreValueType ValueType { get; }
    }

    /// <summary>
    /// This interface is accessible after this[string index] was used from IConsistentElement and represents a value in
    /// this tree of elements.
    /// </summary>
    public interface ICoreValue
    {
        /// <summary>
        /// Forces the user to overwite the readonly flag of the current value. Readonly can be forced to false, only.
        /// </summary>
        /// <typeparam name="ValueType">Type of the new value.</typeparam>
        /// <param name="newValue">The new value. </param>
        void ForceValue<ValueType>(ValueType newValue);

        /// <summary>
        /// Forces the user to overwite the readonly flag of the current value. Readonly can be forced to false, only.
        /// </summary>
        /// <param name="flag">The new readonly value. Forced to false if <see name="flag">flag</see> is true.</param>
        void ForceReadOnlyFlag(bool flag);

        /// <summary>
        /// Forces the user to overwite the name of the current value.
        /// </summary>
        /// <param name="name">The new name</param>
        void ForceName(string name);
    }

    /// <summary>
    /// Signature of a method used to modify values
    /// </summary>
    /// <typeparam name="InputType">Input parameter type</typeparam>
    /// <typeparam name="OutputType">Output parameter type</typeparam>
    /// <param name="input">Origin value that will be manipulated</param>
    /// <param name="output">Manipulated value that will be the outcome of the conversion</param>
    /// <param name="actualValue">Current value that is converted; providing parent node access</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = " The OutputType is not defined yet. I.e. it can be a simple value type or a reference type which has to be manipulated internal.")]
    public delegate void ModifyMethod<InputType, OutputType>(InputType input, ref OutputType output, IConsistentValue actualValue);

    /// <summary>
    /// Signature of a method used to update ranges
    /// </summary>
    /// <param name="parameter">Parameter that is updated</param>
    /// <param name="workingParameter">Current value off the parameter</param>
    /// <param name="newRange">New range that is applied</param>
    /// <param name="dependencies">Dependency pairs</param>
    public delegate void RangeUpdateMethod(IConsistentValue parameter, IWorkingValue workingParameter, IRange newRange, object[] dependencies);

    /// <summary>
    /// Parameter access type that is used for ParameterConfigurationOptions
    /// </summary>
    public enum ParameterAccessibility
    {
        /// <summary>
        /// Parameter is readable on RAPID Pro for PC, only
        /// </summary>
        Readable,

        /// <summary>
        /// Parameter is both readable and writable on RAPID Pro for PC
        /// </summary>
        ReadWritable
    }

    /// <summary>
    /// Owner type that is used for ParameterConfigurationOptions
    /// </summary>
    public enum ParameterOwner
    {
        /// <summary>
        /// Parameter stored in module branch
        /// </summary>
        Module,

        /// <summary>
        /// Parameter stored in module/channels/channel #n branch
        /// </summary>
        Channels
    }

    /// <summary>
    /// Standard signal sense
    /// </summary>
    public enum PluginSignalSense
    {
        /// <summary>
        /// Digital input
        /// </summary>
        DigIn,

        /// <summary>
        /// Digital output
        /// </summary>
        DigOut,

        /// <summary>
        /// Analog signal
        /// </summary>
        Analog
    }

    /// <summary>
    /// Standard label header text
    /// </summary>
    public enum PluginStringLabel
    {
        /// <summary>
        /// Hardware Terminal
        /// </summary>
        HWT,

        /// <summary>
        /// Name
        /// </summary>
        Name,

        /// <summary>
        /// Description
        /// </summary>
        Desc
    }
#endif
}
