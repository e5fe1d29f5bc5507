using System;
using System.Linq;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Defines the signature of the ControlDesk's data acccess service.
    /// </summary>
    public interface ISession : IDisposable
    {
        /// <summary>
        /// Returns a collecion of name-value pairs, where the keys are treenames identifying 
        /// the individual topology trees and the values are the root nodes of the topology trees.
        /// </summary>
        IProperty<string, ITree<IEntityBase>> GlobalHierarchies { get; }
        /// <summary>
        /// Returns a nested collecion of properties,
        /// where the key is the <c>string</c> representation of the type of a value
        /// and the value is a name-value collection where each key is the entity for which a value has been set
        /// and the value is the set value.
        /// </summary>
        IProperty<string, IProperty<IEntityBase, object>> Value { get; }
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
        /// Commits all pending changes to the topology and deactivates the session handler.
        /// </summary>
        void Commit();
        /// <summary>
        /// Aborts an existing session and deactivates the session handler.
        /// </summary>
        void Abort();
    }
}
