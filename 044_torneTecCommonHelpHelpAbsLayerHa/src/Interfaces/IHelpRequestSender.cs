/*
 * Declares sending a protocol string over a configurable Port, with a read-only ReadyToSend flag.
 */
namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpRequestSender
    {
        int Port
        {
            get; set;
        }

        bool ReadyToSend
        {
            get;
        }

        void Send(string protocol);
    }
}
