/*
 * Decides for a module position whether its plugin is needed and present, and assembles the task
 * list for that module. The plugin object is created by name through AssemblyLoader. The module
 * type string selects the type-specific tasks, and the interfaces the plugin implements decide
 * which optional tasks are added. Every list ends with the two translator domain tasks and
 * DianoseTask, whatever the type.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using System.Collections.Generic;
    using System.Globalization;
    using torneTec.HostCoreServer.AssemblyLoad;
    using torneTec.HostCoreServer.HWSystem.Frame;
    using torneTec.HostCoreServer.HWSystem.Frame.Plugins;
    using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

    [PluginLoaderAttribute(System = "RapidPro")]
    [HWSystemPluginAttribute("System plugin", "Description", 0)]
    public class PluginLoader : IPluginLoader
    {
        /// <summary>
        /// Types that need no plugin count as installed; the others count as installed only if an
        /// IVersionCompare object can be created under the plugin name.
        /// </summary>
        public bool IsPluginInstalled(ModulePosition position)
        {
            var result = true;

            if (IsPluginRequired(position))
            {
                result = AssemblyLoader.CreateObject<IVersionCompare>(GetPluginName(position)) != null;
            }

            return result;
        }

        private static bool IsPluginRequired(ModulePosition position)
        {
            // These are exact, case-sensitive matches; "System", "Rack" and "COM" are not in the
            // list, so they never require a plugin here.
            return position.ModuleType == "SC" || position.ModuleType == "PS" || position.ModuleType == "TRX" || position.ModuleType == "CON"
                || position.ModuleType == "MC" || position.ModuleType == "Board";
        }

        ICollection<ITask> IPluginLoader.GetPlugin(ModulePosition position)
        {
            // Can be null when the plugin is missing or does not implement IVersionCompare; every
            // interface cast below then yields null as well.
            var versionCompare = AssemblyLoader.CreateObject<IVersionCompare>(GetPluginName(position));
            var tasks = new List<ITask>();

            var generalConfig = versionCompare as IGeneralConfigPlugin;
            switch (position.ModuleType)
            {
                case "MC":
                    var computationPlugin = versionCompare as IComputationNodePlugin;
                    if (computationPlugin != null)
                    {
                        tasks.Add(new ComputationNodeInitRole(computationPlugin));
                    }

                    break;
                case "Board":
                    tasks.Add(new Frame.Plugins.Initialization.BoardNameTask(position.Layer));
                    // Boards that are not single units get RoutingTask; single units get
                    // SingleUnitRoutingTask instead, but only when the plugin supports routing.
                    if (!IsSingleUnit(position))
                    {
                        tasks.Add(new RoutingTask());
                    }

                    if (generalConfig != null)
                    {
                        tasks.Add(new Frame.Plugins.InitBoardTask(generalConfig));
                    }

                    // The board and module branches reuse the same configuration task classes,
                    // each fed with a different plugin interface.
                    var boardPlugin = versionCompare as IBoardPlugin;
                    if (boardPlugin != null)
                    {
                        tasks.Add(new Frame.Plugins.UpdateBoardConnectorPins(boardPlugin));
                        tasks.Add(new Frame.Plugins.SystemMonitoringActivationTask(boardPlugin));
                        tasks.Add(new Frame.Plugins.WriteConfigurationTask(boardPlugin));
                        tasks.Add(new Frame.Plugins.ReadConfigurationTask(boardPlugin));
                    }

                    var routingPlugin = versionCompare as IRoutingPlugin;
                    if (routingPlugin != null)
                    {
                        tasks.Add(new InitConnectorRouting(routingPlugin));
                        if (IsSingleUnit(position))
                        {
                            tasks.Add(new SingleUnitRoutingTask(routingPlugin));
                        }
                    }

                    break;
                case "CON":
                    var connectorPlugin = versionCompare as IConnectorPlugin;
                    if (connectorPlugin != null)
                    {
                        tasks.Add(new InitConnectorTask(connectorPlugin));
                    }

                    break;
                case "PS":
                case "SC":
                case "TRX":
                    // HWModuleInitRole and Initialization are added even when the plugin lacks
                    // IHWModulePlugin, in which case HWModuleInitRole receives null.
                    var hwModulePlugin = versionCompare as IHWModulePlugin;
                    tasks.Add(new Frame.Plugins.HWModuleInitRole(hwModulePlugin));
                    tasks.Add(new RapidProPlugin.Initialization());
                    if (hwModulePlugin != null)
                    {
                        tasks.Add(new Frame.Plugins.ReadConfigurationTask(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.ReadMountingTask(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.WriteMountingTask(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.WriteConfigurationTask(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.ModuleBlockInitTask(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.PluginMonitoringExecutionTask(hwModulePlugin));

                        tasks.Add(new Frame.Plugins.Monitoring.ModuleSystemMonitoring(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.Monitoring.AnalogMonitoring());
                        tasks.Add(new Frame.Plugins.Monitoring.DigitalMonitoring());
                        tasks.Add(new Frame.Plugins.Monitoring.AnalogMonitoringActivation());
                        tasks.Add(new Frame.Plugins.Monitoring.AnalogMonitoringDeactivation());
                        tasks.Add(new Frame.Plugins.CustomActionTask(hwModulePlugin));
                        tasks.Add(new Frame.Plugins.Monitoring.CustomActivationTask(hwModulePlugin));
                    }

                    break;
                // System, Rack and COM get only a fixed name or version task, independent of the
                // plugin object.
                case "System":
                    tasks.Add(new Frame.Plugins.Initialization.StackNameTask());
                    break;
                case "Rack":
                    tasks.Add(new Frame.Plugins.Initialization.RackNameTask());
                    break;
                case "COM":
                    tasks.Add(new Frame.Plugins.Initialization.ColdFireVersionTask());
                    break;
            }

            // Version tasks need the plugin object; unmatched module types still reach this point
            // and receive the common tasks.
            if (versionCompare != null)
            {
                tasks.Add(new Frame.Plugins.VersionCompareTask(versionCompare));
                tasks.Add(new Frame.Plugins.SetPluginVersionTask(versionCompare));
            }

            // These three are added for every position, and the translator tasks are keyed by the
            // DS number.
            tasks.Add(new TranslatorDomainTask(position.DSNumber));
            tasks.Add(new ConfigurationTranslatorDomainTask(position.DSNumber));
            tasks.Add(new Frame.Plugins.DianoseTask());

            return tasks;
        }

        private static string GetPluginName(ModulePosition position)
        {
            string result;

            // System resolves to a fixed class name; every other type builds the name from the DS
            // number, formatted with the invariant culture so the text does not depend on the
            // current culture.
            if (position.ModuleType == "System")
            {
                result = "torneTec.HostCoreServer.HWSystem.Plugin.DeviceType_44";
            }
            else
            {
                result = HWSystemClassStrings.BuildPluginString(position.DSNumber.ToString(CultureInfo.InvariantCulture));
            }

            return result;
        }

        private bool IsSingleUnit(ModulePosition position)
        {
            RapidProPosition rapidProPosition = position as RapidProPosition;
            // Positions that are not a RapidProPosition count as not single unit, so boards with
            // such positions get RoutingTask.
            return rapidProPosition != null && rapidProPosition.IsSingleUnit;
        }
    }
}
