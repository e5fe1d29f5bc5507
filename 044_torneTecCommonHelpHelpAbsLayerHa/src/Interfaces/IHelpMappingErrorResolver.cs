/*
 * Declares a single parameterless step that resolves help-mapping errors.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpMappingErrorResolver
    {
        void Resolve();
    }
}
