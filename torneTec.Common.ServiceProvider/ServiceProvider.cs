using System;
using System.Collections.Generic;
using torneTec.Common.ServiceProviderInterfaces;

namespace torneTec.Common.ServiceProviderInterfaces
{
    /// <summary>The process-wide registry of services, each found by the GUID of its interface.</summary>
    public interface ISpServiceProvider
    {
        object GetService(Guid serviceId);
        void RegisterService(object service, Guid serviceId);
        void UnregisterService(Guid serviceId);
    }
}

namespace torneTec.Common.ServiceProvider
{
    /// <summary>
    /// Access to the process-wide service registry: every instance sees the same services, so a
    /// component registers a service and any other code finds it with a new ServiceProvider.
    /// </summary>
    public class ServiceProvider : ISpServiceProvider
    {
        private static readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

        /// <summary>The service registered under the GUID, or null when none is.</summary>
        public object GetService(Guid serviceId)
        {
            lock (services)
            {
                object service;
                return services.TryGetValue(serviceId, out service) ? service : null;
            }
        }

        /// <summary>Registers the service; a later registration under the same GUID replaces it.</summary>
        public void RegisterService(object service, Guid serviceId)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            lock (services)
            {
                services[serviceId] = service;
            }
        }

        public void UnregisterService(Guid serviceId)
        {
            lock (services)
            {
                services.Remove(serviceId);
            }
        }
    }
}
