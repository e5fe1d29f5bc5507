using System.Diagnostics.CodeAnalysis;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Represents the required information for the plugin migration.
    /// </summary>
    internal class PluginMigrateTable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="configOfModule">Migration info for module config block.</param>
        /// <param name="configOfChannel">Migration info for channel config block.</param>
        /// <param name="modulePortConfigOfModule">Migration info for module port config block.</param>
        /// <param name="modulePortConfigOfChannel">Migration info for channel port config block.</param>
        /// <param name="mountingParameters">Migration info for mounting Parameters.</param>
        public PluginMigrateTable(NodeMigrateInfo configOfModule, NodeMigrateInfo configOfChannel, NodeMigrateInfo modulePortConfigOfModule, NodeMigrateInfo modulePortConfigOfChannel, NodeMigrateInfo mountingParameters)
        {
            // NodeMigrateInfo is a struct, so each argument is copied. Later changes to the
            // caller's variables do not reach this table.
            this.configOfModule = configOfModule;
            this.configOfChannel = configOfChannel;
            this.modulePortConfigOfModule = modulePortConfigOfModule;
            this.modulePortConfigOfChannel = modulePortConfigOfChannel;
            this.mountingParameters = mountingParameters;
        }

        /// <summary>
        /// Gets the migrate information for module config block.
        /// </summary>
        public NodeMigrateInfo ConfigOfModule
        {
            get { return configOfModule; }
        }

        /// <summary>
        /// Gets the migrate information for channel config block.
        /// </summary>
        public NodeMigrateInfo ConfigOfChannel
        {
            get { return configOfChannel; }
        }

        /// <summary>
        /// Gets the migrate information for module port config block.
        /// </summary>
        public NodeMigrateInfo ModulePortConfigOfModule
        {
            get { return modulePortConfigOfModule; }
        }

        /// <summary>
        /// Gets the migrate information for channel port config.
        /// </summary>
        public NodeMigrateInfo ModulePortConfigOfChannel
        {
            // This getter is kept even though nothing shown calls it. The attribute only silences
            // the unused-code analysis warning.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
                Justification = "The code fragment belongs to a collection of patterns which help to create various modul plugins.")]
            get { return modulePortConfigOfChannel; }
        }

        /// <summary>
        /// Gets the migrate information for mounting parameters.
        /// </summary>
        public NodeMigrateInfo MountingParameters
        {
            get { return mountingParameters; }
        }

        #region private members

        /// <summary>
        /// These fields are only set in the constructor, so a table's content never changes after
        /// it is built.
        /// </summary>
        private NodeMigrateInfo configOfModule;
        private NodeMigrateInfo configOfChannel;
        private NodeMigrateInfo modulePortConfigOfModule;
        private NodeMigrateInfo modulePortConfigOfChannel;
        private NodeMigrateInfo mountingParameters;

        #endregion private members
    }
}
