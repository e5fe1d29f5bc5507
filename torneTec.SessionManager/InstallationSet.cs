using System.Collections.Generic;
using torneTec.SessionManagerInterfaces;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManager
{
    public partial class InstallationSet : IInstallationSet
    {
        internal InstallationSet(InstallationSetKind type, string rootDirectory, IEnumerable<IProduct> products)
        {
            Type = type;
            RootDirectory = rootDirectory;
            Products = products;
        }

        public string RootDirectory { get; }

        public InstallationSetKind Type { get; }

        public IEnumerable<IProduct> Products { get; }

        /// <summary>
        /// The torneTec release the set belongs to (e.g. "2017-A"), or null when none is named.
        /// </summary>
        public string Release { get; internal set; }
    }
}
