namespace torneTec.HostCoreServer.HWSystem
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event arguments used to signal that the configuration has changed
    /// </summary>
    public class ConfigurationEventArgs : EventArgs
    {
        /// <summary>
        /// The changed blocks
        /// </summary>
        private readonly ICollection<IGeneralConfigBlock> changedBlocks;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationEventArgs"/> class.
        /// </summary>
        /// <param name="blocks">The blocks.</param>
        public ConfigurationEventArgs(ICollection<IGeneralConfigBlock> blocks)
        {
            // The collection is kept by reference, so later changes by the raiser are visible to
            // handlers; null is accepted.
            this.changedBlocks = blocks;
        }

        /// <summary>
        /// Gets the changed blocks.
        /// </summary>
        /// <value>The changed blocks.</value>
        public ICollection<IGeneralConfigBlock> ChangedBlocks
        {
            get
            {
                return this.changedBlocks;
            }
        }
    }
}
