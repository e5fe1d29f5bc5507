using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Central service interface
    /// </summary>
    [System.Obsolete("Please use IService.")]
    public interface IDataAccessService
    {
        /// <summary>
        /// Starts a topology session with a specified <see cref="SessionMode"/>.
        /// </summary>
        /// <param name="sessionMode">mode in which the session will operate</param>
        /// <param name="steerer">access right management object about the adapter</param>
        /// <returns>the newly created and initialized <see cref="IDataAccessSession"/> object</returns>
        [System.Obsolete("Please use IService.BeginSession.")]
        IDataAccessSession BeginSession(SessionMode sessionMode, ISteerer steerer);
    }
}
