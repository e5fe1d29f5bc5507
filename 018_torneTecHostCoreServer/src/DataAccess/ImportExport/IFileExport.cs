using System;
using torneTec.HostCoreServer.DataAccessService;

namespace torneTec.HostCoreServer.DataAccess.ImportExport
{
    /// <summary>
    /// This interface allows the users of a class implementing it to export a topology using a freely configurable data representation. 
    /// </summary>
    public interface IFileExport : IDisposable
    {
        /// <summary>
        /// Exports a topology to a file.
        /// </summary>
        /// <param name="fileName">Name of the file to export the topology to</param>
        /// <param name="topology">An instance of the <see cref="IEntityBase"/> interface (i.e. the starting point of the export operation)</param>
        /// <param name="args">Additional parameters</param>
        /// <remarks>
        /// The supported parameters depend heavily on the internal implementation of a class implementing this interface.
        /// One implementation might allow a user to export an entire topology while another one might only allow the export of paritcular subset of the topology.
        /// </remarks>
        void Export(string fileName, IEntityBase topology, params object[] args);
        /// <summary>
        /// Determines whether an export is possible, using the supplied parameters.
        /// </summary>
        /// <param name="args">optional parameters that influence the return value</param>
        /// <remarks>
        /// The supported parameters depend heavily on the internal implementation of a class implementing this interface.
        /// One implementation might allow a user to export an entire topology while another one might only allow the export of paritcular subset of the topology.
        /// </remarks>
        /// <returns>returns <c>true</c> if an export is possible using the supplied parameters, or <c>false</c> otherwise</returns>
        bool CanExport(params object[] args);
    }
}
