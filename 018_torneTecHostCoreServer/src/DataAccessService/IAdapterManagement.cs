using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.HostCoreServer.DataAccessService
{
	/// <summary>
	/// This interface is used to manage the adapters that are contained in DataAccessService.
	/// </summary>
	public interface IAdapterManagement
	{
		/// <summary>
		/// Returns a name-value collection where each key is the type identifer and each value is the adapter responsible for handling that type identifier.
		/// </summary>
		[Obsolete]
		torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, IAdapter> TypeRegistry { get; }

		/// <summary>
		/// Returns a name-value collection where each key is a topology entity and each value is the adapter responsible for the management of this entity.
		/// </summary>
		[Obsolete]
		torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<IEntityBase, IAdapter> EntityRegistry { get; }

		/// <summary>
		/// Returns a name-value collection where each value is a category name of values managed by the DataAccessService. Each value is the root object of the topology category.
		/// </summary>
		[Obsolete]
		torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, IForest<IEntityBase>> GlobalHierarchies { get; }

		/// <summary>
		/// Returns a nested collecion of properties,
		/// where the key is the topology type for which a value has been set
		/// and the value is a name-value collection for this specific topology type.
		/// </summary>
		[Obsolete]
		torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<string, torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<IEntityBase, object>> Values { get; }
        /// <summary>
        /// Gets the registered adapters of the data access service.
        /// </summary>
         IEnumerable<IAdapter> AdapterCollection { get; }
        /// <summary>
        /// Returns the root instance of the entire management hierarchy.
        /// </summary>
		IEntityBase Root { get; }

        /// <summary>
        /// Registers an adapter instance with a list of types.
        /// </summary>
        /// <param name="adapter">adapter to register</param>
        /// <param name="types">types the adapter is responsible for</param>
		void RegisterAdapter(IAdapter adapter, IEnumerable<string> types);

        /// <summary>
        /// Creates an instance of an entity.
        /// </summary>
        /// <returns>the created topology entity</returns>
        IEntityBase CreateEntity();

        /// <summary>
        /// Deletes a topology entity from the topology that this session is bound to.
        /// </summary>
        /// <remarks>
        /// Deleting an entity also deletes all of its child entities. The children are removed on commit.
        /// </remarks>
        /// <param name="entity">topology entity to delete</param>
        void DeleteEntity(IEntityBase entity);

        /// <summary>
        /// Adds a new category.
        /// </summary>
        /// <param name="category">category to be added</param>
        /// <param name="property">properties for the category</param>
        /// <param name="adapter">corresponding adapter instance for the category</param>
        [Obsolete("Use RegisterProperty instead.")]
		void AddCategory(string category, torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<IEntityBase, object> property, IAdapter adapter);

        /// <summary>
        /// Registers a new topology entity property.
        /// </summary>
        /// <param name="category">category to be added</param>
        /// <param name="property">properties for the category</param>
        /// <param name="adapter">corresponding adapter instance for the category</param>
        void RegisterProperty(string category, IProperty<IEntityBase, object> property, IAdapter adapter);

        /// <summary>
        /// Registers an entity in the hirarchy.
        /// </summary>
        /// <param name="entity">entity to be registered</param>
        /// <param name="adapter">corresponding adapter instance for the entity</param>
        void RegisterEntity(IEntityBase entity, IAdapter adapter);

        /// <summary>
        /// Registers a tree instance for a specific type.
        /// </summary>
        /// <param name="type">type to register for</param>
        /// <param name="tree">tree to be registered</param>
		void RegisterTree(string type, ITree<IEntityBase> tree);

        /// <summary>
        /// Determines whether a tree is already registered.
        /// </summary>
        /// <param name="treeName">name of the tree</param>
        bool IsTreeRegistered(string treeName);
	}
}
