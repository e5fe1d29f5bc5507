/*
 * Holds one product's name, major and minor version, a release-spread flag, and the help release
 * version that product maps to.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    public class ReleaseSpreadProduct
    {
        public ReleaseSpreadProduct()
        {
            Name = string.Empty;
            MajorVersion = 0;
            MinorVersion = 0;
            IsReleaseSpread = false;
            HelpReleaseVersion = string.Empty;
        }

        public string Name
        {
            get;
            set;
        }

        public uint MajorVersion
        {
            get;
            set;
        }

        public uint MinorVersion
        {
            get;
            set;
        }

        public bool IsReleaseSpread
        {
            get;
            set;
        }

        public string HelpReleaseVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the name and the help release version; for example, Name 'A' with
        /// HelpReleaseVersion '2' gives 'A - 2', and a fresh instance gives ' - '.
        /// </summary>
        public override string ToString()
        {
            return Name + " - " + HelpReleaseVersion;
        }
    }
}
