/*
 * A product of an installation set with its encrypted archives; Product implements it.
 */
using System.Collections.Generic;

namespace torneTec.SessionManagerInterfaces
{
    public interface IProduct
    {
        string UniqueName { get; }

        IEnumerable<IEncryptedArchive> EncryptedArchives { get; }

        bool DependsOnMatlab { get; }
    }
}
