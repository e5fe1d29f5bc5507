using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using System.Linq;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Represents an adapter that handles queries and manipulations of a topology which it is responsible for for a type.
    /// </summary>
    public interface IAdapter
    {
        /// <summary>
        /// Creates an instance of an entity.
        /// </summary>
        /// <param name="type">type of the topology entity</param>
        /// <param name="data">data used to initalize the topology entity</param>
        /// <param name="parent">parent topology entity or <c>null</c> if the entity is a root entity</param>
        /// <returns>the created topology entity</returns>
        IEntityBase CreateEntity(string type, object data, IEntityBase parent);
        /// <summary>
        /// Deletes a topology entity from the topology that this session is bound to.
        /// </summary>
        /// <remarks>
        /// Deleting an entity also deletes all of its child entities. The children are removed on commit.
        /// </remarks>
        /// <param name="entity">topology entity to delete</param>
        void DeleteEntity(IEntityBase entity);
        /// <summary>
        /// Starts a topology session with a specified <see cref="SessionMode"/>.
        /// </summary>
        /// <param name="sessionMode">mode in which the session will operate</param>
        /// <param name="steerer">access right management object</param>
        void StartSession(SessionMode sessionMode, ISteerer steerer);
        /// <summary>
        /// Commits the session.
        /// </summary>
        void CommitSession();
        /// <summary>
        /// Aborts the session.
        /// </summary>
        void AbortSession();
        /// <summary>
        /// Updates the current topology and returns the root of the updated topology.
        /// </summary>
        /// <param name="topology">updated topology</param>
        /// <returns>The root of the updated topology.</returns>
        IEntityBase UpdateTopology(object topology);
        /// <summary>
        /// Removes a topology.
        /// </summary>
        /// <param name="topology">topology to be removed</param>
        void RemoveTopology(object topology);
    }
}
