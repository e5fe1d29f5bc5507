/*
 * Declares a validation delegate and an interface for generic service lookup.
 */
namespace torneTec.ProjectExperimentControls.Helper
{
    public delegate string ValidationRuleDelegate(object instance, string memberName);


    public interface IServiceAccess 
    {
        T GetService<T>() where T : class;
    }
}
