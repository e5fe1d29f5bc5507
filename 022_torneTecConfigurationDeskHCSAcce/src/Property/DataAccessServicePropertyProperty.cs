/*
 * Adapts a data-access-service indexed property to the foundation IProperty type. The returned
 * SimpleProperty reads and writes straight through the source property's indexer, so no value is
 * held in between.
 */
using torneTec.HostCoreServer.DataAccessService;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.Function;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    public static class DataAccessServicePropertyProperty
    {
        public static torneTec.Common.Foundation.BasicDataStructureInterfaces.IProperty<T, R> CreateProperty<T, R>(torneTec.HostCoreServer.DataAccessService.IProperty<T, R> p)
        {
            SimpleProperty<T, R> result = new SimpleProperty<T, R>();
            var g = new SimpleFunction<T, R>((T t) => p[t]);
            result.GetterFunction = g;
            // The setter receives key and value as one Pair and returns true once the indexer
            // assignment completes; any exception from the source property is not caught here.
            var s = new SimpleFunction<Pair<T, R>, bool>(
                    (Pair<T, R> pr) =>
                     {
                         p[pr.First] = pr.Second;
                         return true;
                     });
            result.SetterFunction = s;
            return result;
        }

    }
}
