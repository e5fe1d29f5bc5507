/*
 * Serves data access for a solution from three creator sources handed in at construction: a
 * functor that builds plain objects, and two name-keyed dictionaries of factories for data
 * accessors and hierarchy accessors. Each request looks up the factory by name and invokes it with
 * the caller's arguments. The name lists and name checks read the same dictionaries, so what they
 * report matches what can be requested.
 */
#pragma warning disable 1591
namespace torneTec.ApplicationManagement.CfgDeskSolutionDefault
{
    #region Using Directives

    using System;
    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
    using torneTec.Common.Foundation.BasicDataStructures.Containers;
    using torneTec.Common.Foundation.BasicDataStructureInterfaces;
    using System.Collections.Generic;

    #endregion


    public class DataAccessAspectImpl : DataAccessAspect
    {
        public override IObjectBase CreatePlainObject(IObjectType type)
        {
            // The field is read once into a local so the null check and the call use the same
            // functor; with none set, creating an object throws.
            Functor<IObjectType, IObjectBase> oCF = m_ObjectCreator;
            if (oCF == null)
            {
                throw new System.Exception("No ObjectCreator defined");
            }
            return oCF(type);
        }

        public override IEnumerable<string> DataAccessorNames
        {
            get { return m_DataAccessorCreators.Keys; }
        }
        /// <summary>
        /// A null creator for the name yields null. Otherwise the creator gets typeof(T), e.g.
        /// typeof(int) for GetDataAccessor1&lt;int&gt;, plus name and args, and the as cast turns a
        /// result that is not an IDataAccessor&lt;T&gt; into null.
        /// </summary>
        public override IDataAccessor<T> GetDataAccessor1<T>(string name, System.Collections.IList args)
        {
            Functor<Type, string, System.Collections.IList, object> f = m_DataAccessorCreators[name];
            if (f == null)
                return null;
            return f(typeof(T), name, args) as IDataAccessor<T>;
        }
        /// <summary>
        /// Same lookup as for data accessors, but the creator already returns an
        /// IHierarchyAccessor, so no cast is needed.
        /// </summary>
        public override IHierarchyAccessor GetHierarchyAccessor1(string name, System.Collections.IList args)
        {
            Functor<string, System.Collections.IList, IHierarchyAccessor> f = m_HierarchyAccessorCreators[name];
            if (f == null)
                return null;
            return f(name, args);

        }
        public override IEnumerable<string> HierarchyAccessorNames
        {
            get { return m_HierarchyAccessorCreators.Keys; }
        }
        public override bool IsDataAccessorName(string name)
        {
            return m_DataAccessorCreators.ContainsKey(name);
        }
        public override bool IsHierarchyAccessorName(string name)
        {
            return m_HierarchyAccessorCreators.ContainsKey(name);
        }

        #region Internal

        internal DataAccessAspectImpl(Functor<IObjectType, IObjectBase> oCF,
                                             ExtendedDictionary<string, Functor<Type, string, System.Collections.IList, object>> dACF,
                                             ExtendedDictionary<string, Functor<string, System.Collections.IList, IHierarchyAccessor>> hACF)
        {
            m_ObjectCreator = oCF;
            m_DataAccessorCreators = dACF;
            m_HierarchyAccessorCreators = hACF;
        }
        #endregion

        #region Data

        Functor<IObjectType, IObjectBase> m_ObjectCreator = null;
        ExtendedDictionary<string, Functor<Type, string, System.Collections.IList, object>> m_DataAccessorCreators = null;
        ExtendedDictionary<string, Functor<string, System.Collections.IList, IHierarchyAccessor>> m_HierarchyAccessorCreators = null;

        #endregion

    }

}
#pragma warning restore 1591
