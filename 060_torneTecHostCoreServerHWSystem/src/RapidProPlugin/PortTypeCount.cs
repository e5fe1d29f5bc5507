/*
 * Holds, for one batch of ports, how many analog, digital input and digital output ports exist and
 * the next index to give each kind. InitModulePort and SetDigitalSignalDefaultName read the index
 * for a port, then increment it.
 */
namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    internal class PortTypeCount
    {
        internal PortTypeCount(uint analogMax, uint digitalInMax, uint digitalOutMax)
        {
            this.analogMax = analogMax;
            this.digitalInMax = digitalInMax;
            this.digitalOutMax = digitalOutMax;
        }

        /// <summary>
        /// A suffix is needed only when two or more ports of a kind exist: one analog port is named
        /// ANA, while two are ANA1 and ANA2.
        /// </summary>
        internal bool AnalogIndexRequired
        {
            get { return analogMax > 1; }
        }

        internal uint CurrentAnalogIndex
        {
            get { return analogIndex; }
        }

        internal uint CurrentDigitalInIndex
        {
            get { return digitalInIndex; }
        }

        internal uint CurrentDigitalOutIndex
        {
            get { return digitalOutIndex; }
        }

        internal bool DigitalInIndexRequired
        {
            get { return digitalInMax > 1; }
        }

        internal bool DigitalOutIndexRequired
        {
            get { return digitalOutMax > 1; }
        }

        internal void IncrementAnalogIndex()
        {
            analogIndex++;
        }

        internal void IncrementDigitalInIndex()
        {
            digitalInIndex++;
        }

        internal void IncrementDigitalOutIndex()
        {
            digitalOutIndex++;
        }

        /// <summary>
        /// Indices start at 1, so the first suffixed name ends in 1.
        /// </summary>
        private uint analogIndex = 1;
        private uint analogMax;
        private uint digitalInIndex = 1;
        private uint digitalInMax;
        private uint digitalOutIndex = 1;
        private uint digitalOutMax;
    }
}
