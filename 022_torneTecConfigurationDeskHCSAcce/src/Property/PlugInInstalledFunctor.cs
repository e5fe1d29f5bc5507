/*
 * Reports whether a block's plug-in is present. Apply returns false when the block state carries
 * the PluginMissing flag, true otherwise, and an empty string for values that are not blocks. The
 * value cannot be edited, because SetValue and CanSetValue always return false.
 */
using System;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.HostCoreServer.SystemConfiguration;
using BlockStates = torneTec.HostCoreServer.SystemConfiguration.BlockState;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    public class PluginInstalledFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {
        public PluginInstalledFunctor(SimpleProperty<T, object> sP)
          : base(sP) { }

        public object Apply(T t)
        {
            this.Expose(t);

            if (t is IBlock block)
            {
                // Tests only the PluginMissing bit, so other state bits set alongside it do not
                // affect the result.
                if ((block.BlockState & BlockStates.PluginMissing) != 0)
                    return false;
                return true;
            }
            // Non-blocks yield a string rather than a bool, so callers must not assume a boolean
            // result.
            return "";
        }

        public bool SetValue(Pair<T, object> p) => false;

        public bool CanSetValue(T t, object v) => false;

        public IType ValueType(T t) => ITypeServicePoint.unchangeableType;
    }
}
