using System.Collections.Generic;

namespace torneTec.SessionManagerInterfaces
{
    /// <summary>
    /// The session manager service: it knows the installation sets of this machine.
    /// </summary>
    public interface ISessionManager
    {
        /// <summary>
        /// Reads the installation sets; until then InstallationSets is empty.
        /// </summary>
        void Initialize();

        IEnumerable<IInstallationSet> InstallationSets { get; }
    }
}
