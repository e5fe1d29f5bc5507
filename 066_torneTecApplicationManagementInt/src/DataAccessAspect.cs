using System;
using System.Collections.Generic;
using System.Linq;

using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// The data access aspect offers methods to access applcation
    /// values by names and parameters. It also offers application
    /// generic tree access.
    /// </summary>
    /// <remarks>
    ///<para>
    /// This interface can be seen as an attempt to provide
    /// some sort of reflection. The idea is that data items
    /// <see cref="torneTec.CAF.Foundation.BasicEntityModels.IData"/>
    /// are accessed using accessors whereas hierarchy
    /// <see cref="torneTec.CAF.Foundation.BasicEntityModels.IHierarchy"/>
    /// is accessed using iterators.
    /// </para>
    /// <para>
    /// The methods and names from this interface
    /// should be unique for each implementation.
    /// </para>
    /// <para>
    /// To enable proper typing the data and hierarchy accessor is returned within an
    /// <see cref="IObjectBase" />.
    /// </para>
    /// <para>
    /// Please rebind the DataAccessorNames and the HierarchyAccesssorNames
    /// when the content that one ore both of these methods returns changed! You can 
    /// do this by directly calling RebindValueStatus. 
    /// Or you register yourself to <see cref="torneTec.ApplicationManagement.CAF.CAF.DataAccessAspect.Changed"/>
    /// and then call the rebind method:
    /// For further information, see the documentation of <see cref="torneTec.ApplicationManagement.CAF.CAF.DataAccessAspect.Changed"/>
    /// </para>
    /// <para>
    /// This aspect should not be created by clients. It is an
    /// implementation detail that is user within
    /// <see cref="CfgDeskSolution" />.
    /// </para>
    /// </remarks>
    public abstract class DataAccessAspect : AspectBase,
        IEqualityComparer<IObjectBase>
    {
        #region DataAccessor

        /// <summary>
        /// Gives access to an object derived from <see cref="IDataAccessor{T}" />.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For a concrete implementation the names of the 
        /// returned <see cref="DataAccessor"/> objects may not change.
        /// Only exception to this rule is when the 
        /// <see cref="Changed"/> event was fired, see the remark.
        /// </para>
        /// <para>
        /// The value returned by this method ist stable.
        /// </para>
        /// </remarks>
        public abstract IDataAccessor<T> GetDataAccessor1<T>(string name, System.Collections.IList args);

        /// <summary>
        /// Returns a sequence all data accessor names.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For a concrete implementation the returned names may not change.
        /// Only exception to this rule is when the 
        /// <see cref="Changed"/> event was fired, see the remark.
        /// </para>
        /// <para>
        /// The value returned by this method ist stable.
        /// </para>
        /// </remarks>
        public abstract IEnumerable<string> DataAccessorNames
        {
            get;
        }

        /// <summary>
        /// Determines whether a given name specifies a data accessor.
        /// </summary>
        /// <param name="name">Name, not null.</param>
        /// <returns>Answer.</returns>
        public abstract bool IsDataAccessorName(
            string name);
        #endregion

        #region HierarchyAccessor

        /// <summary>
        /// Gives access to an object derived from <see cref="IHierarchyAccessor" />.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For a concrete implementation the names of the 
        /// returned <see cref="HierarchyAccessor"/> objects may not change.
        /// Only exception to this rule is when the 
        /// <see cref="Changed"/> event was fired, see the remark.
        /// </para>
        /// <para>
        /// The value returned by this method ist stable.
        /// </para>
        /// </remarks>
        public abstract IHierarchyAccessor GetHierarchyAccessor1(string name, System.Collections.IList args);

        /// <summary>
        /// Returns a sequence all hierarchy accessor names.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For a concrete implementation the returned names may not change.
        /// Only exception to this rule is when the 
        /// <see cref="Changed"/> event was fired, see the remark.
        /// </para>
        /// <para>
        /// The value returned by this method ist stable.
        /// </para>
        /// </remarks>
        public abstract IEnumerable<string> HierarchyAccessorNames
        {
            get;
        }

        /// <summary>
        /// Determines whether a given name specifies a hierarchy accessor.
        /// </summary>
        /// <param name="name">Name, not null.</param>
        /// <returns>Answer.</returns>
        public abstract bool IsHierarchyAccessorName(
            string name);

        #endregion


        /// <summary>
        /// This method will create a plain object that is not
        /// used for tree structure nor for data constraints checks.
        /// Therefore it is only a stub base that can be used
        /// as a return type for methods that return aribitrary
        /// instances.
        /// </summary>
        /// <returns>The created object.</returns>
        public abstract IObjectBase CreatePlainObject(
            IObjectType type);

        /// <summary>
        /// This generic method provides a shortcut
        /// to <see cref="IDataAccessor{T}" />.
        /// It exists only for clients so the necessity
        /// to cast the return value can be omitted.
        /// In clients code it may be used as
        /// follows
        /// </summary>
        /// <example>
        /// <code>
        /// access.GetDataAccessor(name)
        /// </code>
        /// </example>
        public IDataAccessor<T> GetDataAccessor<T>(
            string name, params object[] args)
        {
            // The params array is passed as the IList, so a call without extra arguments gives an
            // empty list, not null.
            return GetDataAccessor1<T>(
                name, args);
        }

        /// <summary>
        /// This method provides a shortcut
        /// to <see cref="IHierarchyAccessor" />.
        /// As it does not make sense to provide a separate type
        /// that can castet to <see cref="IHierarchyAccessor" />,
        /// there is no issue with the return type.
        /// It exists for clients to keep the code simple.
        /// In clients code it may be used as
        /// follows
        /// </summary>
        /// <example>
        /// <code>
        /// access.GetHierarchyAccessor(name)
        /// </code>
        /// </example>
        public IHierarchyAccessor GetHierarchyAccessor(
            string name, params object[] args)
        {
            // Same forwarding as GetDataAccessor: extra arguments arrive at the implementation as
            // an IList.
            return GetHierarchyAccessor1(
                name, args);
        }
        /// <summary>
        /// This method provides a shortcut
        /// to <see cref="CreatePlainObject(IObjectType)" />.
        /// </summary>
        public T CreateObject<T>(
            IObjectType type)
        {
            // Direct cast, so a plain object of a different type throws InvalidCastException
            // instead of returning null.
            return (T)CreatePlainObject(type);
        }

        /// <summary>
        /// Default calculation of equality of CfgDesk instances.
        /// This base implementation uses reference comparison only.
        /// </summary>
        /// <param name="x">Object1.</param>
        /// <param name="y">Object2.</param>
        /// <returns>Answer.</returns>
        public virtual bool Equals(
            IObjectBase x, IObjectBase y)
        {
            // Two nulls compare equal; subclasses may override with value semantics but must keep
            // GetHashCode consistent.
            return object.ReferenceEquals(x, y);
        }

        /// <summary>
        /// Default calculation of hashcode for CfgDesk instances.
        /// This base implementation uses reference only.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>Hashcode.</returns>
        public virtual int GetHashCode(
            IObjectBase obj)
        {
            // Throws on null even though Equals accepts null; with reference equality the object's
            // own hash must not depend on mutable state.
            return obj.GetHashCode();
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        protected DataAccessAspect()
        {
            // necessary because of internal constructor
        }

        /// <summary>
        /// Helper aspect to collect and change notification event.
        /// </summary>
        [Serializable]
        public abstract class EventArgs
        {
            /// <summary>
            /// Gets the values reported as changed.
            /// The returned set may not contain any values, but if
            /// it does, and <see cref="HasDataAccessorChanged"/>
            /// works correctly, all names in this set must
            /// return true for this set.
            /// </summary>
            public virtual IEnumerable<string>
                ChangedDataAccessors
            {
                get
                {
                    // Null means no list of names is given; callers then have to ask
                    // HasDataAccessorChanged per name.
                    return null;
                }
            }
            /// <summary>
            /// Will return true if the value of the given field might
            /// have changed. As this report is no guarantee,
            /// it might even return true if the field has really
            /// not changed.
            /// </summary>
            /// <param name="name">The name of the field.</param>
            /// <returns>A value indicating whether the parameter was called
            /// without confirmation that the field has changed.</returns>
            public virtual bool HasDataAccessorChanged(
                string name)
            {
                // The default answers conservatively: every name counts as possibly changed, so
                // listeners refresh everything.
                return true;
            }

            /// <summary>
            /// Gets the values reported as changed.
            /// The returned set may not contain any values, but if
            /// it does, and <see cref="HasGetDataAccessor1Changed"/>
            /// works correctly, all names in this set must
            /// return true for this set.
            /// </summary>
            public virtual IEnumerable<string>
                GetDataAccessor1Changes
            {
                get
                {
                    // Null here means no names are listed; fall back to
                    // HasGetDataAccessor1Changed.
                    return null;
                }
            }
            /// <summary>
            /// Will return true if the method had with the given field name
            /// might have been changed. As this report is no guarantee,
            /// it might even return true if the result will not really
            /// change.
            /// </summary>
            /// <param name="name">The name of the field.</param>
            /// <returns>A value indicating whether.</returns>
            public virtual bool HasGetDataAccessor1Changed(
                string name)
            {
                // Conservative default: every accessor lookup is reported as possibly changed.
                return true;
            }


            /// <summary>
            /// Gets the values reported as changed.
            /// The returned set may not contain any values, but if
            /// it does, and <see cref="HasHierarchyAccessorChanged"/>
            /// works correctly, all names in this set must
            /// return true for this set.
            /// </summary>
            public virtual IEnumerable<string>
                ChangedHierarchyAccessors
            {
                get
                {
                    // Null means no hierarchy names are listed; ask HasHierarchyAccessorChanged
                    // per name.
                    return null;
                }
            }
            /// <summary>
            /// Will return true if the value of the given field might
            /// have changed. As this report is no guarantee,
            /// it might even return true if the field has really
            /// not changed.
            /// </summary>
            /// <param name="name">The name of the field.</param>
            /// <returns>A value indicating whether the parameter was called
            /// without confirmation that the field has changed.</returns>
            public virtual bool HasHierarchyAccessorChanged(
                string name)
            {
                // Conservative default, reporting every hierarchy as possibly changed.
                return true;
            }

            /// <summary>
            /// Gets the values reported as changed.
            /// The returned set may not contain any values, but if
            /// it does, and <see cref="HasGetGenericForest1Changed"/>
            /// works correctly, all names in this set must
            /// return true for this set.
            /// </summary>
            public virtual IEnumerable<string>
                GetGenericForest1Changes
            {
                get
                {
                    // Null means unspecified; HasGetGenericForest1Changed then answers
                    // conservatively.
                    return null;
                }
            }
            /// <summary>
            /// Will return true if the method had with the given field name
            /// might have been changed. As this report is no guarantee,
            /// it might even return true if the result will not really
            /// change.
            /// </summary>
            /// <param name="name">The name of the field.</param>
            /// <returns>A value indicating whether.</returns>
            public virtual bool HasGetGenericForest1Changed(
                string name)
            {
                // Conservative default: every forest lookup counts as possibly changed.
                return true;
            }

            /// <summary>
            /// Internal constructor.
            /// </summary>
            protected EventArgs()
            {

            }
        }
    }
}
