/*
 * An immutable set of four start-address values for a slot, assigned only by the constructor. The
 * constructor takes them in the order spec, user, specRW, vir, which differs from the field order.
 */
namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The standard slot parameters, do not change this values
    /// </summary>
    internal struct StandardSlotParameters
    {
        public readonly uint SpecRWStart;
        public readonly uint SpecStart;
        public readonly uint UserStart;
        public readonly uint VirStart;

        public StandardSlotParameters(uint specStart, uint userStart, uint specRWStart, uint virStart)
        {
            SpecStart = specStart;
            UserStart = userStart;
            SpecRWStart = specRWStart;
            VirStart = virStart;
        }
    }
}
