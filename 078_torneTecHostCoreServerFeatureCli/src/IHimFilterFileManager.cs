using System.Collections.Generic;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Works on FilterList: the load and import methods read a file into it, while SaveFilterList
    /// writes it out in the manager's own format, generally XML, so files are only portable between
    /// managers sharing that format.
    /// </summary>
    public interface IHimFilterFileManager
    {
        /// <summary>
        /// Imports a filter list from a file.
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        void ImportFilterList(string fileName);

        /// <summary>
        /// Loads a filter list from a file.
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        void LoadFilterList(string fileName);

        /// <summary>
        /// Saves a filter list to a file.
        /// </summary>
        /// <remarks>File content is dependent on manager specific file format (in general XML).</remarks>
        /// <param name="fileName">Name of the file.</param>
        void SaveFilterList(string fileName);

        /// <summary>
        /// Filter collection which the manager object is based on.
        /// </summary>
        ICollection<IHimFilter> FilterList { get; set; }
    }
}
