/*
 * Builds solutions wired with the default aspects and keeps the static registries of accessor
 * creators they draw on. The Register methods fill the two name-keyed dictionaries. Create hands
 * those same static dictionaries, along with the static object creator, to each new
 * DataAccessAspectImpl, so every solution shares one set of registrations.
 */
#pragma warning disable 1591
namespace torneTec.ApplicationManagement.CfgDeskSolutionDefault
{
    #region Using Directives

    using System;
    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;
    using torneTec.Common.Foundation.BasicDataStructures.Containers;
    using torneTec.Common.Foundation.BasicDataStructureInterfaces;

    #endregion

    public static class SolutionCreator
    {
        static Functor<IObjectType, IObjectBase> s_ObjectCreatorFunctor = null;
        static ExtendedDictionary<string, Functor<Type, string, System.Collections.IList, object>> s_DataAccessorCreators = new ExtendedDictionary<string, Functor<Type, string, System.Collections.IList, object>>();
        static ExtendedDictionary<string, Functor<string, System.Collections.IList, IHierarchyAccessor>> s_HierarchyAccessorCreators = new ExtendedDictionary<string, Functor<string, System.Collections.IList, IHierarchyAccessor>>();

        /// <summary>
        /// Each call returns a fresh solution with its own transaction and conversion aspects, the
        /// latter built around obj.
        /// </summary>
        public static CfgDeskSolution Create(object obj)
        {
            CfgDeskSolution solution = new CfgDeskSolution()
            {
                TransactionAspect = new TransactionAspectDefault(),
                DataAccessAspect = CreateDataAccessAspect(obj),
                ConversionAspect = new ConversionAspectImpl(obj)
            };
            return solution;
        }

        private static DataAccessAspect CreateDataAccessAspect(object obj)
        {
            return new DataAccessAspectImpl(s_ObjectCreatorFunctor,
                                            s_DataAccessorCreators,
                                            s_HierarchyAccessorCreators);
        }

        #region Accessor Creation

        /// <summary>
        /// Stores f under name through the dictionary indexer; DataAccessAspectImpl later finds it
        /// by that name and passes it the requested type, the name and the argument list.
        /// </summary>
        public static void RegisterDataAccessorCreator(string name, Functor<Type, string, System.Collections.IList, object> f)
        {
            s_DataAccessorCreators[name] = f;
        }
        public static void RegisterHierarchyAccessorCreator(string name, Functor<string, System.Collections.IList, IHierarchyAccessor> f)
        {
            s_HierarchyAccessorCreators[name] = f;
        }

        #endregion


    }
}
#pragma warning restore 1591
