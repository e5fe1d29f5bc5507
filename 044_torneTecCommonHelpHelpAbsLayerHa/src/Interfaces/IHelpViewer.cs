/*
 * Declares a help viewer identified by caller, product name and major and minor version, with a
 * running flag, an Initialize step and a RequestHelp call that takes a command.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpViewer
    {
        string Caller
        {
            get;
        }

        string ProductName
        {
            get;
        }

        string ProductVersionMajor
        {
            get;
        }

        string ProductVersionMinor
        {
            get;
        }

        bool IsRunning
        {
            get;
        }

        void Initialize();

        void RequestHelp(ICommand command);
    }
}
