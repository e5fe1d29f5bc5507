/*
 * Implements the plugin hooks for one hardware module type, all driven by a PluginDataManager
 * built from the identifier and the resource manager. Parameter groups are generated or attached
 * by name: "Configuration", "Signal Monitoring", "System Monitoring" and "Mounting".
 * PluginAssistance turns those groups into memory block arrays, and copies memory read back into
 * working or consistent nodes. InitConfigElement and InitMountingParameters do their work only
 * when the properties give a non-zero variant number. Configuration setup also limits each
 * channel's output voltage to the module's UMIN/UMAX mounting values. The static pack/tidy pairs
 * match the ModifyMethod signature and convert voltage and temperature between double and byte.
 */
using System;
using System.IO;
using torneTec.HostCoreServer.Helpers;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  [HWSystemPluginAttribute("Module block plugin", "Description")]
  [ConfigurationDependsOnTopology()]
  public class DS1626Plugin : IHWModulePlugin, IConfigPluginBase, IMeasurementDataPluginBase, IVersionCompare
    {        
        /// <summary>
        /// Used as the key for both the data manager's resources and the required-version lookup.
        /// </summary>
        private static string identifier = "DS1626";
        /// <summary>
        /// Migration info for each node kind, all at version 1. InitConfigElement passes the whole
        /// table, and InitMountingParameters passes only its MountingParameters entry.
        /// </summary>
        private static PluginMigrateTable pluginMigrateTable = new PluginMigrateTable(
            new NodeMigrateInfo(1, "DefaultModuleMigrate"),
            new NodeMigrateInfo(1, "DefaultChannelMigrate"),
            new NodeMigrateInfo(1, "DefaultPortMigrate"),
            new NodeMigrateInfo(1, "DefaultPortMigrate"),
            new NodeMigrateInfo(1, "DefaultMountingMigrate")
        );
        /// <summary>
        /// Assigned once in the constructor; every parameter generation and attach step goes
        /// through it.
        /// </summary>
        PluginDataManager dataManager;

        public DS1626Plugin()
        {
            dataManager = new PluginDataManager(identifier, DS1626ResX.ResourceManager);
        }

        public string RequiredVersion
        {
            // Looked up again on every read rather than stored.
            get { return RequiredVersionTable.GetVersionInfo(identifier); }
        }

        public HWModuleInitParameter? InitHWModule(IHWModule module, HWModuleInitParameter? inventoryData)
        {
            // Returns null whatever module or inventory data is given.
            return null;
        }

        /// <summary>
        /// 1.	The method initializes the PluginDataCollection with parameters for Signal and System Monitoring and provides them with default values.
        /// 2.	Synchronize the default values with The Configuration File
        /// </summary>
        public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
        {
            PluginDataCollection data;

            // Each group is generated for the position's variant and merged into configurationData
            // before the next group is handled.
            data = dataManager.GenerateParameters("Signal Monitoring", position.Variant);
            PluginAssistance.SynchronizeCoreValues(data, configurationData);

            data = dataManager.GenerateParameters("System Monitoring", position.Variant);
            PluginAssistance.SynchronizeCoreValues(data, configurationData);
        }

        /// <summary>
        /// Generates Measurement Data Memory based on Module or Channel
        /// </summary>
        public RapidProMemoryBlock[]? GetMeasurementDataMemory(IHWChannel? channel, string measurementType, ModulePosition position)
        {
            // A null type yields no memory, the same as an unknown type.
            if (measurementType is null)
            {
                return null;
            }
            else if (measurementType == "Signal Monitoring")
            {
                // With a channel, only that channel's signal monitoring parameters are gathered;
                // otherwise only the module-owned ones are.
                if (channel is not null)
                {
                    IConsistentNode consistentNode = dataManager.GenerateParametersOfChannel("Signal Monitoring", channel.ChannelNo, position.Variant);
                    return PluginAssistance.CumulateMemory(consistentNode, false, ParameterAccessibility.Readable);
                }
                else
                {
                    IConsistentNode consistentNode = dataManager.GenerateParameters("Signal Monitoring", ParameterOwner.Module, position.Variant);
                    return PluginAssistance.CumulateMemory(consistentNode, false, ParameterAccessibility.Readable);
                }
            }
            else if ((measurementType == "System Monitoring") && (channel is null))
            {
                // System Monitoring is served only for module-level requests; a request for a
                // channel falls through to the null at the end.
                IConsistentNode consistentNode = dataManager.GenerateParameters("System Monitoring", position.Variant);
                return PluginAssistance.CumulateMemory(consistentNode, false, ParameterAccessibility.Readable);
            }
            return null;
        }

        /// <summary>
        /// Converts measurement data to working data format.
        /// </summary>
        public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[]? rapidProMem, IWorkingNode? node, string measurementType)
        {
            // Any missing input leaves the working data untouched.
            if(rapidProMem is null || node is null || measurementType is null)
            {
                return;
            }
            else if (measurementType == "Signal Monitoring")
            {
                // The working node must have a child named like the measurement type; if it
                // doesn't, nothing is updated.
                if (node.TryGetNode("Signal Monitoring", out IWorkingNode? monitorNode))
                {
                    PluginAssistance.UpdateMonitoringParameters(rapidProMem, monitorNode!);
                }
            }
            else if (measurementType == "System Monitoring")
            {
                if (node.TryGetNode("System Monitoring", out IWorkingNode? monitorNode))
                {
                    PluginAssistance.UpdateMonitoringParameters(rapidProMem, monitorNode!);
                    // After the monitoring node itself, each child whose name starts with
                    // "Channel" is updated too. Such a child must be an IWorkingNode, or the cast
                    // throws.
                    foreach (IWorkingElement elem in monitorNode!)
                    {            
                        if (elem.Name.StartsWith("Channel"))
                        {
                            PluginAssistance.UpdateMonitoringParameters(rapidProMem, (IWorkingNode)elem);
                        }
                    }
                }
            }
        }

        public RapidProMemoryBlock[]? GetMeasurementActionMemory(IHWChannel? channel, string measurementType, ModulePosition position)
        {
            return null;
        }

        public RapidProMemoryBlock[]? UpdateMeasurementActionMemory(IHWChannel? channel, RapidProMemoryBlock[]? memoryBlock, string measurementType, bool enable, ModulePosition position)
        {
            return null;
        }


        public RapidProMemoryBlock[]? GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
        {
            if (moduleBlock is not null)
            {
                // Only readable parameters of the block's config data are gathered; a null block
                // yields null.
                return PluginAssistance.CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable);
            }
            return null;
        }

        public void InitConfigElement(IModuleBlock moduleBlock)
        {
            if(moduleBlock is null)
            {
                return;
            }

            IConsistentNode properties = moduleBlock.Properties;
            // A variant number of 0 skips the whole setup and leaves the block unchanged.
            uint variant_no = PluginAssistance.ExtractVariantNo(properties);
            if (variant_no != 0)
            {
                // Text values and inversion access are updated first, and then the parameter
                // groups are attached for this variant.
                dataManager.UpdatePluginTextValues(moduleBlock, moduleBlock.ModulePosition.IsSingleUnit);
                dataManager.UpdateInversionAccess(moduleBlock, variant_no);
                dataManager.AttachParameters(moduleBlock.ConfigData, "Configuration", "Configuration", variant_no);
                dataManager.AttachParameters(moduleBlock.ConfigData, "Signal Monitoring", "Signal Monitoring", variant_no);

                // System Monitoring parameters go into a structure ensured under ConfigData,
                // whereas the two groups above are attached directly to ConfigData.
                IConsistentNode systemData = dataManager.EnsureSetupStructure(moduleBlock.ConfigData, "System Monitoring", "System Monitoring", variant_no);
                dataManager.AttachParameters(systemData, "System Monitoring", variant_no);
                // The ranges are set after the channel configuration is attached, because
                // UpdateRanges looks up each channel's Output Voltage value.
                UpdateRanges(moduleBlock, properties);

                // The migrate version is stamped last, once the structure is complete.
                PluginDataManager.UpdateConfigMigrateVersion(moduleBlock, pluginMigrateTable);
            }
        }

        public RapidProMemoryBlock[]? ConvertConfigParametersToModuleMem(IConsistentNode configData)
        {
            // Gathers the read/write parameters of the configuration into memory blocks for the
            // module.
            return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
        }

        public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[]? rapidProMem, IConsistentNode configData)
        {
            if(configData is null)
            {
                return;
            }
            // rapidProMem is passed on even when null; only a null configData stops the update.
            PluginAssistance.UpdateSetupParameters(rapidProMem, configData);
        }

        public RapidProMemoryBlock[]? GetMountingParameterMemory(IConsistentNode HWModuleProperties)
        {
            uint variant_no = PluginAssistance.ExtractVariantNo(HWModuleProperties);
            if (variant_no != 0)
            {
                // Builds the readable mounting memory map from the variant alone, without existing
                // parameter values.
                return dataManager.GenerateMemoryMap("Mounting", ParameterAccessibility.Readable, variant_no);
            }
            return null;
        }

        public RapidProMemoryBlock[]? ConvertMountingParametersToModuleMem(IConsistentNode mountingData)
        {
            return PluginAssistance.CumulateMemory(mountingData, true, ParameterAccessibility.ReadWritable);
        }

        public void InitMountingParameters(RapidProMemoryBlock[] memory, IConsistentNode HWModuleProperties)
        {
            if (HWModuleProperties is null)
            {
                return;
            }
            uint variantNo = PluginAssistance.ExtractVariantNo(HWModuleProperties);
            if (variantNo != 0)
            {
                // Ensures a versioned "Mounting Parameters" node, attaches the mounting parameters
                // to it, then fills them from the given memory.
                IConsistentNode setup_data = dataManager.EnsureVersionSetupStructure(HWModuleProperties, "Mounting Parameters", "Mounting", variantNo, pluginMigrateTable.MountingParameters);
                dataManager.AttachParameters(setup_data, "Mounting", variantNo);
                PluginAssistance.UpdateSetupParameters(memory, setup_data);
            }
        }

        /// <summary>
        /// Only when both Mounting Parameters\UMIN and \UMAX exist does every channel that has
        /// Configuration\Output Voltage get the range [UMIN, UMAX] with both boundary flags set.
        /// Both values must be boxed doubles, or the casts throw.
        /// </summary>
        private static void UpdateRanges(IModuleBlock pluginBlock, IConsistentNode topology)
        {
            IConsistentValue? umin_consistent;
            IConsistentValue? umax_consistent;

            if (topology.TryGetValue("Mounting Parameters\\UMIN", out umin_consistent) && topology.TryGetValue("Mounting Parameters\\UMAX", out umax_consistent))
            {
                // Update each paramter range valid range data.
                foreach (IModuleChannel channel in pluginBlock.Channels)
                {
                    IConsistentValue? outVoltage;

                    if (channel.ConfigData.TryGetValue("Configuration\\Output Voltage", out outVoltage))
                    {
                        MinMaxRange<double> workRange = new MinMaxRange<double>((double)umin_consistent.Value, (double)umax_consistent.Value, true, true);
                        RangeUpdater<double>.Initialize(outVoltage, workRange);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", 
            "CA1801:ReviewUnusedParameters", 
            Justification = "This is a defined and mandatory signature for all tidy/pack methods. See: delegate ModifyMethod")]
        public static void PackOutputVoltageMonitor(double input, ref byte output, IConsistentValue actualValue)
        {            
            // Stores volts in tenths and truncates toward zero, e.g. 12.3 gives 123 and 4.56 gives
            // 45.
            output = (byte)(input * 10);
        }

        [SuppressMessage("Microsoft.Usage", 
            "CA1801:ReviewUnusedParameters", 
            Justification = "This is a defined and mandatory signature for all tidy/pack methods. See: delegate ModifyMethod")]
        public static void TidyOutputVoltageMonitor(byte input, ref double output, IConsistentValue actualValue)
        {
            // Reverses the pack step, e.g. 123 gives 12.3. The rounding removes the floating-point
            // error of multiplying by 0.1.
            output = Math.Round(input * 0.1, 1);
        }

        public static void PackActualTemperature(double input, ref byte output, IConsistentValue actualValue)
        {
            // NaN is stored as 0, and values from 0 to 255 are truncated, e.g. 36.7 gives 36. Any
            // other input leaves output as it was.
            if (Double.IsNaN(input))
            {
                output = 0;
            }
            else if ((input >= 0) && (input <= byte.MaxValue))
            {
              output = (byte)input;
            }
        }

        public static void TidyActualTemperature(byte input, ref double output, IConsistentValue actualValue)
        {
            // A stored 0 reads back as NaN, so a real temperature of 0 does not round-trip through
            // pack and tidy.
            if (input == 0)
            {
                output = Double.NaN;
            }
            else
            {
              output = input;
            }
        }
    }

}
