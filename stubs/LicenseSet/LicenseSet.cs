// Stand-in for the licence set of the licence runtime (torneTec.Common.LicenseSet, not in this code
// base): a set of licences, each named with its id, checked together. No licence runtime or key is
// present here, so a check always answers "no licence". Whoever starts the program registers the
// factory in the ServiceProvider under typeof(ILicenseSetFactory).GUID.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.Common.LicenseSet
{
    [Guid("2B1E7A54-6C0D-4F51-9D4A-5E8B3C1F0A21")]
    public interface ILicenseSet
    {
        /// <summary>Adds the licence to the set that CheckLicenses checks.</summary>
        void AddLicense(string name, int id);

        /// <summary>True when every licence of the set is available.</summary>
        bool CheckLicenses();
    }

    [Guid("2B1E7A54-6C0D-4F51-9D4A-5E8B3C1F0A22")]
    public interface ILicenseSetFactory
    {
        ILicenseSet Create();
    }

    public class LicenseSetFactory : ILicenseSetFactory
    {
        public ILicenseSet Create()
        {
            return new LicenseSet();
        }

        private sealed class LicenseSet : ILicenseSet
        {
            private readonly Dictionary<string, int> licenses = new Dictionary<string, int>();

            public void AddLicense(string name, int id)
            {
                licenses[name] = id;
            }

            /// <summary>No licence is available without the licence runtime: the check fails.</summary>
            public bool CheckLicenses()
            {
                return false;
            }
        }
    }
}
