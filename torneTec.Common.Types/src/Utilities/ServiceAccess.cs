using System;
using torneTec.Common.ServiceProvider;

namespace torneTec.Common.Types.Utilities
{
    /// <summary>Typed access to the process's services: a service is registered and found under its interface's GUID.</summary>
    public static class ServiceAccess
    {
        private static readonly ServiceProvider.ServiceProvider provider = new ServiceProvider.ServiceProvider();

        public static T GetService<T>() where T : class
        {
            return provider.GetService(typeof(T).GUID) as T;
        }

        public static void RegisterService<T>(object service) where T : class
        {
            provider.RegisterService(service, typeof(T).GUID);
        }

        public static void UnregisterService<T>() where T : class
        {
            provider.UnregisterService(typeof(T).GUID);
        }
    }

}
