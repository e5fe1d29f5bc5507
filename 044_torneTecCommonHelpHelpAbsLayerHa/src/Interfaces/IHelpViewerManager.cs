/*
 * Declares one operation that requests help for a given command.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpViewerManager
    {
        void RequestHelp(ICommand command);
    }
}
