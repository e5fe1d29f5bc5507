/*
 * Labels a port by its side. For a core port, Apply returns "inner" or "outer" based on
 * IsInnerPort, and an empty string for anything else.
 */
namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    using torneTec.Common.Foundation.BasicDataStructureInterfaces;
    using torneTec.Common.Foundation.BasicDataStructures.Property;
    using torneTec.HostCoreServer.SystemConfiguration;

    public class PortSideFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {
        public PortSideFunctor(SimpleProperty<T, object> sP)
          : base(sP)
        {
        }

        public object Apply(T t)
        {
            if (t is ICorePort port)
                return ((IPort)port).IsInnerPort ? "inner" : "outer";
            return "";
        }
    }
}
