namespace torneTec.HostCoreServer.HWSystem.Plugin
{

    #region using directives
    using System;
    using System.Collections.Generic;
    using torneTec.HostCoreServer;
    using torneTec.HostCoreServer.SystemConfiguration;
    using torneTec.HostCoreServer.HWSystem;
    #endregion

    /// <summary>
    /// This class provides facilities to handle a DS1638 board type
    /// for a specific target.
    /// </summary>
    [HWSystemPlugin("Module block plugin", "Description", 0)]
    public class DS1638Plugin : IHWModulePlugin, IConfigPluginBase, IMeasurementDataPluginBase, IVersionCompare
    {
        /// <summary>
        /// identifier should be the BoardIdentifier/ BlockName    ("DS1638")
        /// However, it could be different in case the GUIID is used instead
        /// of BoardIdentifier. You have to check "hwsset_db.sdf".
        /// </summary>
        private static string identifier = "DS1638";

        // common parameters, used in every function of this plugin
        // dataManager stores all XML file related information
        private PluginDataManager dataManager;

        /// <summary>
        /// ModuleMigrateTable to use
        /// </summary>
        private static PluginMigrateTable pluginMigrateTable = new PluginMigrateTable(
            new NodeMigrateInfo(1, "DefaultModuleMigrate"),			//version 1
            new NodeMigrateInfo(1, "DefaultChannelMigrate"),		//version 1
            new NodeMigrateInfo(1, "DefaultPortMigrate"),			//version 1
            new NodeMigrateInfo(1, "DefaultPortMigrate"),			//version 1
            new NodeMigrateInfo(1, "DefaultMountingMigrate")		//version 1
            );



        #region Constructors

        /// <summary>
        /// Constructor initializes internal structures and reads the XML files.
        /// </summary>
        public DS1638Plugin()
        {
            // The identifier and resource manager choose which XML and text data the manager
            // loads. The identifier must match the block name in the database.
            dataManager = new PluginDataManager(identifier, DS1638ResX.ResourceManager);
        }
        #endregion // Constructors


        #region IConfigPluginBase and IMeasurementDataPluginBase Members
        /// <summary>
        /// Gets the required version which is inside HWDB database.
        /// The requirement version is specified by registering the SDF files.
        /// </summary>
        public string RequiredVersion
        {
            get
            {
                // Looked up again on every read using the static identifier. Nothing is cached.
                return RequiredVersionTable.GetVersionInfo(identifier);
            }
        }
        #endregion

        #region IHWModulePlugin Members

        /// <summary>
        /// Initializes a hardware module block. On success the method
        /// returns a ModuleInitParameter object with the necessary information.
        /// On error, this method returns null.
        /// This function gets the configuration data formerly created by
        /// IHWModulePlugin.SetDefaultValues() and sends it to the module
        /// using IHWModule.WriteMemory().
        /// This interface function is called once per loop of the optimization algorithm.
        /// </summary>
        /// <param name="module">Object instance that provides module related tasks. For example "read memory" or an event handler can be registered.</param>
        /// <param name="inventoryData">Module specific inventory. Normally e.g. the module SerialNo can be retrieved from this object.</param>
        /// <returns>
        /// On success, the method returns a ModuleInitParameter object with the necessary information.
        /// On error, this method returns null.
        /// </returns>
        public HWModuleInitParameter InitHWModule(IHWModule module, HWModuleInitParameter inventoryData)
        {
            // Returns null for every module, which the interface treats as the error result.
            return null;
        }

        /// <summary>
        /// Automatically creates the configuration data for the given ModulePosition
        /// and returns it into configurationData. 
        /// This interface function is called once per loop of the optimization algorithm.
        /// </summary>
        /// <param name="configurationData">Reference to ConsistentNode object for configurationData, which is changed by plugin</param>
        /// <param name="position"> Module position</param>
        public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
        {
            // Default parameters are always generated from the "System Monitoring" group for the
            // position's variant, then merged into configurationData.
            PluginAssistance.SynchronizeCoreValues(dataManager.GenerateParameters("System Monitoring", position.Variant), configurationData);
        }

        /// <summary>
        /// Converts the module readings (memory) into user units. It is called cyclically
        /// while acquiring data.
        /// This function is called after the module read have been called but not earlier than specified by the
        /// corresponding torneTec.HostCoreServer.HWSystem.HWSystemPluginAttribute setting.
        /// </summary>
        /// <param name="rapidProMem">[IN]  Raw memory "read-back" "memory Block" from the module</param>
        /// <param name="node">[OUT] "working value node" object where the converted re-allocated "memory read back" memory should be converted into and copied</param>
        /// <param name="measurementType">[IN] Specifies the measurement type. Typical measurement types are IHWModulePlugin.MEASUREMENT_IO, IHWModulePlugin.MEASUREMENT_STATISTIC, IHWModulePlugin.MEASUREMENT_ACTIVE_INTERRUPT, IHWModulePlugin.MEASUREMENT_USER_DEFINED, IHWModulePlugin.MEASUREMENT_ERROR.</param>
        public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node,
            string measurementType)
        {
        }

        /// <summary>
        /// Returns an array frames that are necessary to measure acquisition
        /// data from a given channel. It is called cyclically while acquiring data.
        /// The returned frames have to contain channel specific information only, because
        /// the memory is generated out of all channels of a module.
        /// </summary>
        /// <param name="channel">HWChannel object from which the memory belong to</param>
        /// <param name="measurementType">[IN] Specifies the measurement type. Typical measurement types are IHWModulePlugin.MEASUREMENT_IO, IHWModulePlugin.MEASUREMENT_STATISTIC, IHWModulePlugin.MEASUREMENT_ACTIVE_INTERRUPT, IHWModulePlugin.MEASUREMENT_USER_DEFINED, IHWModulePlugin.MEASUREMENT_ERROR.</param>
        /// <param name="position">[IN] Module position, which typically specifies the "occupying" slot number (in case of a rack module) or the module instance (in case of an intelligent module)</param>
        /// <returns>
        /// A "memory Block" with frames that are necessary to measure
        /// measurement data from a given channel but representing one measurement.
        /// </returns>
        public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            // Null here means no action frames for any measurement type.
            return null;
        }

        /// <summary>
        /// This function is called once at the beginning of INIT. If a "measurementType" is not supported a null should be returned.
        /// If null is returned no data of the measurementType will be available.
        /// </summary>
        /// <param name="channel">HWChannel object from which the memory belong to</param>
        /// <param name="measurementType">[IN] Specifies the measurement type. Typical measurement types are IHWModulePlugin.MEASUREMENT_IO, IHWModulePlugin.MEASUREMENT_STATISTIC, IHWModulePlugin.MEASUREMENT_ACTIVE_INTERRUPT, IHWModulePlugin.MEASUREMENT_USER_DEFINED, IHWModulePlugin.MEASUREMENT_ERROR.</param>
        /// <param name="position">[IN] Module position, which typically specifies the "occupying" slot number (in case of a rack module) or the module instance (in case of an intelligent module)</param>
        /// <returns>
        /// A "memory Block" with frames that are necessary to
        /// measure measurement data from a given channel.
        /// </returns>
        public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
        {
            // Returning null means no data of any measurement type will be available for this
            // board.
            return null;
        }

        /// <summary>
        /// Returns an array frames that are necessary to measure acquisition
        /// data from a given channel. It is called cyclically while acquiring data.
        /// The returned frames have to contain channel specific information only, because
        /// the memory is generated out of all channels of a module.
        /// </summary>
        /// <param name="channel">HWChannel object from which the memory belong to</param>
        /// <param name="memoryBlock"> array of memory block for frames to update</param>
        /// <param name="measurementType">[IN] Specifies the measurement type. Typical measurement types are IHWModulePlugin.MEASUREMENT_IO, IHWModulePlugin.MEASUREMENT_STATISTIC, IHWModulePlugin.MEASUREMENT_ACTIVE_INTERRUPT, IHWModulePlugin.MEASUREMENT_USER_DEFINED, IHWModulePlugin.MEASUREMENT_ERROR.</param>
        /// <param name="enable"> enable flag of the channel</param>
        /// <param name="position">[IN] Module position, which typically specifies the "occupying" slot number (in case of a rack module) or the module instance (in case of an intelligent module)</param>
        /// <returns>
        /// "memory Block" with frames that are necessary to measure acquisition
        /// data from a given channel.
        /// </returns>
        public RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock,
            string measurementType, bool enable, ModulePosition position)
        {
            // Returns null whatever memory block is passed in, so the input frames are not handed
            // back.
            return null;
        }
        #endregion


        #region IConfigPluginBase Members
        /// <summary>
        /// Converts the working data (configurationData) into raw memory (that can be sent to the module) and returns it.
        /// This function is called the optimization algorithm and before the module is initialized.
        /// </summary>
        /// <param name="moduleBlock">Contains the working value node which holds all information that are required for the configuration. Note the structure and name has to be created by plugin and consistent with ConvertConfigParametersToModuleMem()</param>
        /// <returns>Memory block containing the raw memory to the module</returns>
        public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
        {
            if (moduleBlock != null)
            {
                // Uses false and Readable here, unlike the true and ReadWritable passed by the two
                // Convert...ToModuleMem methods. That difference changes which parameters end up
                // in the returned memory.
                return PluginAssistance.CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable);
            }
            // A null module block gives a null result rather than an empty array, so callers must
            // check for null.
            return null;
        }

        /// <summary>
        /// Initializes IModuleBlock.ConfigData
        /// </summary>
        /// <param name="moduleBlock">The module block object is represented in an object of the type IModuleBlock</param>
        public void InitConfigElement(IModuleBlock moduleBlock)
        {
            if (moduleBlock == null)
            {
                return;
            }
            // A variant of 0 means no parameters are attached and no migrate version is set, so
            // ConfigData stays as it was.
            uint variant = PluginAssistance.ExtractVariantNo(moduleBlock.Properties);
            if (variant != 0)
            {
                // Text values are updated before the parameters are attached. The migrate version
                // is then stamped last, from the table, after the parameters exist.
                dataManager.UpdatePluginTextValues(moduleBlock, moduleBlock.ModulePosition.IsSingleUnit);
                dataManager.AttachParameters(moduleBlock.ConfigData, "Configuration", "Configuration", variant);
                // The version comes from pluginMigrateTable. If a node layout changes, raise its
                // entry there so that older configurations get migrated.
                PluginDataManager.UpdateConfigMigrateVersion(moduleBlock, pluginMigrateTable);
            }
        }

        /// <summary>
        /// Converts a working value node into memory
        /// </summary>
        /// <param name="configData">consistent node with configuration parameters</param>
        /// <returns>The converted memory as RapidProMemoryBlock[] object</returns>
        public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
        {
            // Packs only ReadWritable parameters. ConvertModuleMemToConfigParameters is its
            // counterpart, so the parameter layout must stay the same in both directions.
            return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        /// Converts memory into a working value node
        /// </summary>
        /// <param name="rapidProMem">[IN] The to be converted memory as RapidProMemoryBlock[] object.</param>
        /// <param name="configData">[IN,OUT] The consistent the memory should be copied to.</param>
        public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData)
        {
            if (configData == null)
            {
                return;
            }

            // A null configData returns early. A null rapidProMem is passed on, so its handling is
            // left to UpdateSetupParameters.
            PluginAssistance.UpdateSetupParameters(rapidProMem, configData);
        }

        #endregion

        #region IMounting Members

        /// <summary>
        /// Returns an array frames that are necessary to set a configuration to a DS1638 module, i.e the default settings.
        /// It is called once per optimization algorithm.
        /// </summary>
        /// <param name="HWModuleProperties"> module configuration data</param>
        /// <returns>
        /// memory Block containing the converted memory
        /// </returns>
        public RapidProMemoryBlock[] GetMountingParameterMemory(IConsistentNode HWModuleProperties)
        {
            // No mounting default frames are produced for any module properties.
            return null;
        }

        /// <summary>
        /// Converts memory into a working value node
        /// </summary>
        /// <param name="mountingData">consistent node with mounting parameters</param>
        /// <returns>
        /// The converted memory as RapidProMemoryBlock[] object.
        /// </returns>
        public RapidProMemoryBlock[] ConvertMountingParametersToModuleMem(IConsistentNode mountingData)
        {
            // Uses the same packing call as the configuration path, so mounting memory follows the
            // same ReadWritable rule.
            return PluginAssistance.CumulateMemory(mountingData, true, ParameterAccessibility.ReadWritable);
        }

        /// <summary>
        /// Initializes the working data with the memory retrieved form a module previous module inventory.
        /// </summary>
        /// <param name="memory">[IN] The previous module inventory as RapidProMemoryBlock[] object.</param>
        /// <param name="HWModuleProperties">[IN,OUT] The consistent the memory should be copied to.</param>
        public void InitMountingParameters(RapidProMemoryBlock[] memory, IConsistentNode HWModuleProperties)
        {
        }
        #endregion

        #region Helper functions Member

        /// <summary>
        /// Converts the string of the thermocouple type
        /// to enum value which is used in Sdf file.
        /// </summary>
        /// <param name="input"> Thermocouple type as string</param>
        /// <param name="output"> Returns the enum value of the thermocouple type</param>
        /// <param name="actualValue">Core HWModulePlugin value</param>
        public static void PackThermocoupleType(string input, ref byte output, IConsistentValue actualValue)
        {
            // if value is not equal to " - "
            if (input != "-")
            {
                // The cast assumes the value's range is an ItemRange of strings. Any other range
                // type throws InvalidCastException, and a null actualValue throws before the cast.
                IList<string> list = ((ItemRange<string>)actualValue.Range).List;
                int index = list.IndexOf(input.ToString());

                // The last list entry can never be chosen: an index equal to Count - 1 maps to
                // 0xFF just like a name that is not found. With a list of 5 names, indices 0 to 3
                // pass through and index 4 becomes 0xFF.
                output = (byte)((index < 0 || index >= list.Count - 1) ? 0xFF : index);
            }
            else
            {
                // "-" is stored as 0xFF, the same code used for unknown names, so on unpacking
                // both come back as "-".
                output = 0xFF;
            }
        }

        /// <summary>
        /// Converts the enum value of the thermocouple type
        /// to string which is used in Sdf file.
        /// </summary>
        /// <param name="input"> Thermocouple type as enum value</param>
        /// <param name="output"> Returns the thermocouple type as string</param>
        /// <param name="actualValue">Core HWModulePlugin value</param>
        public static void TidyThermocoupleType(byte input, ref string output, IConsistentValue actualValue)
        {
            // 0xFF goes straight to "-" without reading the range, so actualValue is not touched
            // for this code.
            if (input != 0xFF)
            {
                // Same cast assumption as in packing. The list order must match the one used by
                // PackThermocoupleType, or the bytes will not round-trip.
                IList<string> list = ((ItemRange<string>)actualValue.Range).List;
                // Mirrors the packing bound, so any byte from Count - 1 upward reads back as "-".
                // With 5 names, byte 3 gives list[3], while byte 4 or 200 gives "-". A byte is
                // never negative, so only the upper bound limits the index.
                output = ((input < 0) || input >= list.Count - 1) ? "-" : list[input];
            }
            else
            {
                output = "-";
            }
        }
        #endregion

    }
}
