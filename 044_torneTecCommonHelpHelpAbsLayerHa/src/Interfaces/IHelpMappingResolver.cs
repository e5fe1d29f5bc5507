/*
 * Declares one operation that resolves help mapping for a given command.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpMappingResolver
    {
        void ResolveCommand(ICommand command);
    }
}
