using System.Collections.Generic;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManagerInterfaces
{
    public interface IInstallationSet
    {
        string RootDirectory { get; }

        InstallationSetKind Type { get; }

        IEnumerable<IProduct> Products { get; }
    }
}
