using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>Where the program finds the factories that create objects from type names.</summary>
    public static class TypeFactories
    {
        private static Functor<IExtendedTypeFactory> s_Factory;
        private static Functor<IExtendedTypeFactory> s_ExtendedFactory;

        public static void SetFactory(Functor<IExtendedTypeFactory> factory)
        {
            s_Factory = factory;
        }

        public static void SetExtendedFactory(Functor<IExtendedTypeFactory> factory)
        {
            s_ExtendedFactory = factory;
        }

        /// <summary>The factory set, or null while none is.</summary>
        public static IExtendedTypeFactory Factory
        {
            get { return s_Factory == null ? null : s_Factory(); }
        }

        public static IExtendedTypeFactory ExtendedFactory
        {
            get { return s_ExtendedFactory == null ? null : s_ExtendedFactory(); }
        }
    }
}
