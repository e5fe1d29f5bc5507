using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// Handle to access a value of an object which is identified by its name.
    /// </summary>
    /// <typeparam name="T">Type of the value.</typeparam>
    /// <remarks>
    /// <para>
    /// Instances to these objects can be obtained calling
    /// in the <see cref="torneTec.ApplicationManagement.CAF.CAF.DataAccessAspect" />.
    /// All methods and names are unique for each implementation. 
    /// </para>
    /// </remarks>
    public interface
IDataAccessor<T> :
    IObjectBase
    , IProperty<IObjectBase, T>
    , ITransaction
    , IAdditionalInformation
    {
        /// <summary>
        /// Provides the object's value.
        /// </summary>
        /// <param name="obj">an object implementing 
        /// <see cref="IObject" />.</param>
        /// <returns>The value.</returns>
        new T GetValue(IObjectBase obj);
    
        /// <summary>
        /// Tries to set the data item object's value and
        /// returns the results of the operation.
        /// This operation should always return the same value.
        /// </summary>
        /// <param name="obj">an object implementing 
        /// <see cref="IObject" />.</param>
        /// <param name="v">The value.</param>
        new IResult SetValue(IObjectBase obj, T v);
    }

    /// <summary>
    /// Helper type that models the ADO.NET forest
    /// interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Instances to these objects can be obtained calling
    /// in the <see cref="torneTec.ApplicationManagement.CAF.CAF.DataAccessAspect" />.
    /// All methods and names are unique for each implementation.
    /// </para>
    /// </remarks>
    public interface IHierarchyAccessor :
        IObjectBase
        , IForest<IObjectBase>
    {
        /// <summary>
        /// Set some object as children of its parent object.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        /// <param name="children">Children.</param>
        /// <returns>Returns the current children.</returns>
        IResult Set(
            IObjectBase parent,
            IEnumerable<IObjectBase> children);

        /// <summary>
        /// Determines whether an object can be added to this application.
        /// </summary>
        /// <param name="obj">Object, not null.</param>
        /// <returns>Result.</returns>
        IResult CanAdd(
            IObjectBase obj);

        /// <summary>
        /// Determines whether an object can be added to this hierarchy to an
        /// arbitrary position.
        /// </summary>
        /// <param name="obj">Object, not null.</param>
        /// <param name="parent">Parent (or null if root is targeted), not null.</param>
        /// <param name="follower">Follower (or null if no follower exists/is requested), not null.</param>
        /// <returns>Result.</returns>
        IResult CanAdd(
            IObjectBase obj, IObjectBase parent, IObjectBase follower);

        /// <summary>
        /// Add some object as child of some other object before another
        /// object (it is the obligation of the implementation to determine
        /// the parent, if not null, relative to the AssignableToDesktop 
        /// property).
        /// The given object must not already be contained in the hierarchy
        /// and it must be parent compatible to the new parent.
        /// </summary>
        /// <param name="obj">Object to add, not null, must be parent compatible.</param>
        /// <param name="parent">Parent, null means root, must exist in hierarchy if not null.</param>
        /// <param name="follower">Parent child, null means end</param>
        IResult Add(
            IObjectBase obj, IObjectBase parent, IObjectBase follower);
    }

    /// <summary>
    /// Helper type to represent error results.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// The success.
        /// </summary>
        bool Succeeded { get; }
    }
}
