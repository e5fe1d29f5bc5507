using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Central service interface
    /// </summary>
    public interface IService
    {
        /// <summary>
        /// Starts a topology session with a specified <see cref="SessionMode"/>.
        /// </summary>
        /// <param name="sessionMode">mode in which the session will operate</param>
        /// <param name="steerer">access right management object about the adapter</param>
        /// <returns>the newly created and initialized <see cref="ISession"/> object</returns>
        ISession BeginSession(SessionMode sessionMode, ISteerer steerer);
    }
}
