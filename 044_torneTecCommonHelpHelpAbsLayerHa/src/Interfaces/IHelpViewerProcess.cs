/*
 * Declares a startable viewer process that reports whether it is running.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpViewerProcess
    {
        bool IsRunning
        {
            get;
        }

        void Start();
    }
}
