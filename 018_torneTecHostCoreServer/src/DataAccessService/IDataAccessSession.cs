using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Defines the signature of the ControlDesk's data acccess service.
    /// </summary>
    [System.Obsolete("Please use ISession.")]
    public interface IDataAccessSession : IDisposable
    {
        /// <summary>
        /// Returns a collecion of name-value pairs, where the keys are treenames identifying 
        /// the individual topology trees and the values are the root nodes of the topology trees.
        /// </summary>
        [System.Obsolete("Please use ISession.GlobalHierarchies.")]
        torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, IForest<IEntityBase>> GlobalHierarchies { get; }
        /// <summary>
        /// Returns a nested collecion of properties,
        /// where the key is the <c>string</c> representation of the type of a value
        /// and the value is a name-value collection where each key is the entity for which a value has been set
        /// and the value is the set value.
        /// </summary>
        [System.Obsolete("Please use ISession.Values.")]
        torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<IEntityBase, object>> Values { get; }
        /// <summary>
        /// Creates an instance of an entity.
        /// </summary>
        /// <param name="type">type of the topology entity</param>
        /// <param name="data">data used to initalize the topology entity</param>
        /// <param name="parent">parent topology entity or <c>null</c> if the entity is a root entity</param>
        /// <returns>the created topology entity</returns>
        [System.Obsolete("Please use ISession.CreateEntity.")]
        IEntityBase CreateEntity(string type, object data, IEntityBase parent);
        /// <summary>
        /// Deletes a topology entity from the topology that this session is bound to.
        /// </summary>
        /// <remarks>
        /// Deleting an entity also deletes all of its child entities. The children are removed on commit.
        /// </remarks>
        /// <param name="entity">topology entity to delete</param>
        [System.Obsolete("Please use ISession.DeleteEntity.")]
        void DeleteEntity(IEntityBase entity);
        /// <summary>
        /// Commits all pending changes to the topology and deactivates the session handler.
        /// </summary>
        [System.Obsolete("Please use ISession.Commit.")]
        void Commit();
        /// <summary>
        /// Aborts an existing session and deactivates the session handler.
        /// </summary>
        [System.Obsolete("Please use ISession.Abort.")]
        void Abort();
    }

    /// <summary>
    /// Defines the signature of a property that can be accessed either from a topology root node or from one of its child nodes. Objects implementing <see cref="IProperty{TKey, TValue}"/> should assume that the <see cref="IEntityBase"/> parameters are immutable.
    /// </summary>
    /// <typeparam name="TKey">type of the property keys</typeparam>
    /// <typeparam name="TValue">type of the property values</typeparam>
    public interface IProperty<TKey, TValue>
    {
        /// <summary>
        /// Gets a reference to the value identified by its key.
        /// </summary>
        /// <param name="key">a property key</param>
        /// <returns>the value object</returns>
        TValue this[TKey key] { get; set; }
        /// <summary>
        /// Gets multiple elements from a property using a list of keys.
        /// </summary>
        /// <param name="keys">list of key objects</param>
        /// <returns>list of value objects</returns>
        IEnumerable<TValue> GetValues(IEnumerable<TKey> keys);
        /// <summary>
        /// Sets multiple elements in a property.
        /// </summary>
        /// <param name="data">list of key-value pairs</param>
        void SetValues(IEnumerable<KeyValuePair<TKey, TValue>> data);
        /// <summary>
        /// Determines whether a value is available in the property.
        /// </summary>
        /// <param name="key">value key</param>
        /// <returns><c>true</c>, if the value is available in the property, otherwise <c>false</c></returns>
        bool IsAvailable(TKey key);
    }
}
