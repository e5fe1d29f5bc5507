using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using System;
using System.Linq;

namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// This class is intended to be used as a base class for classes
    /// that implement the <see cref="IDataAccessSession"/> interface.
    /// </summary>
    [Obsolete]
    public abstract class BaseSession : MarshalByRefObject, IDataAccessSession
    {

        /// <summary>
        /// Returns a collecion of name-value pairs, where the keys are treenames identifying
        /// the individual topology trees and the values are the root nodes of the topology trees.
        /// </summary>
        public abstract torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, IForest<IEntityBase>> GlobalHierarchies { get; }
        /// <summary>
        /// Returns a nested collecion of properties,
        /// where the key is the <c>string</c> representation of the type of a value
        /// and the value is a name-value collection where each key is the entity for which a value has been set
        /// and the value is the set value.
        /// </summary>
        public abstract torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<IEntityBase, object>> Values { get; }
        /// <summary>
        /// Creates an instance of an entity.
        /// </summary>
        /// <param name="type">type of the topology entity</param>
        /// <param name="data">data used to initalize the topology entity</param>
        /// <param name="parent">parent topology entity or <c>null</c> if the entity is a root entity</param>
        /// <returns>the created topology entity</returns>
        public abstract IEntityBase CreateEntity(string type, object data, IEntityBase parent);
        /// <summary>
        /// Deletes a topology entity from the topology that this session is bound to.
        /// </summary>
        /// <remarks>
        /// Deleting an entity also deletes all of its child entities. The children are removed on commit.
        /// </remarks>
        /// <param name="entity">topology entity to delete</param>
        public abstract void DeleteEntity(IEntityBase entity);
        /// <summary>
        /// Aborts an existing session and deactivates the session handler.
        /// </summary>
        public abstract void Abort();
        /// <summary>
        /// Commits all pending changes to the topology and deactivates the session handler.
        /// </summary>
        public abstract void Commit();
        /// <summary>
        /// Commits all pending changes to the topology and deactivates the session handler.
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing commits rather than aborts, so a using block that ends through an
            // exception still commits pending changes unless Abort is called first. Overrides that
            // skip base.Dispose lose this commit. Calling Dispose after Commit or Abort calls
            // Commit a second time.
            this.Commit();
        }
    }
}
