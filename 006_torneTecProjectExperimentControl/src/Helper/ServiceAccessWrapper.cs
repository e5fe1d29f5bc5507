/*
 * Exposes the static ServiceAccess lookup through the instance-based IServiceAccess interface by
 * plain delegation.
 */
namespace torneTec.ProjectExperimentControls.Helper
{
    using torneTec.Common.Types.Utilities;

    public class ServiceAccessWrapper : IServiceAccess
    {
        public T GetService<T>() where T: class 
        {
            return ServiceAccess.GetService<T>(); 
        }
    }
}
