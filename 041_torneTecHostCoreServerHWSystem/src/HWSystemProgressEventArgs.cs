namespace torneTec.HostCoreServer.HWSystem
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event arguments used to provide progress feedback during connect and configuration determination
    /// </summary>
    [Serializable]
    [Guid("D26E90BE-C4BF-4e9a-8A7E-5D955A5C0A09")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class HWSystemProgressEventArgs : EventArgs, IHWSystemProgressEventArgs
    {
        /// <summary>
        /// The progress
        /// </summary>
        private readonly int progress;

        /// <summary>
        /// The type
        /// </summary>
        private readonly HWProgessType type;

        /// <summary>
        /// Initializes a new instance of the <see cref="HWSystemProgressEventArgs"/> class.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="type">The type.</param>
        public HWSystemProgressEventArgs(int progress, HWProgessType type)
        {
            // No range check is applied; the value is passed on as given.
            this.progress = progress;
            this.type = type;
        }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public int Progress
        {
            get
            {
                return this.progress;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public HWProgessType Type
        {
            get
            {
                return this.type;
            }
        }
    }
}
