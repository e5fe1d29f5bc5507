using System.Collections.Generic;
using torneTec.SessionManagerInterfaces;

namespace torneTec.SessionManager
{
    public class Product : IProduct
    {
        internal Product(string uniqueName, IEnumerable<IEncryptedArchive> encryptedArchives)
        {
            UniqueName = uniqueName;
            EncryptedArchives = encryptedArchives;
        }

        public string UniqueName { get; }

        public IEnumerable<IEncryptedArchive> EncryptedArchives { get; }

        /// <summary>
        /// The product list names no MATLAB dependency, so none is assumed.
        /// </summary>
        public bool DependsOnMatlab { get; internal set; }
    }
}
