/*
 * Declares a listener on a settable Port with an Initialize step, StartListening, and events for
 * receive readiness and for received data.
 */
using torneTec.Common.Help.HelpAbsLayerHelper.Communication;
using System;

namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IProtocolHost
    {
        int Port
        {
            get; set;
        }

        void Initialize();
        void StartListening();
        event EventHandler OnReceiveReady;
        event EventHandler<ReceivedDataEventArgs> OnReceivedData;
    }
}
