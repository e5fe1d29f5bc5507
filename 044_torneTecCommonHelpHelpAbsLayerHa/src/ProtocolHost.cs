/*
 * Adapts the AsyncSocketListener base class to IProtocolHost. The port, StartListening and both
 * receive events are forwarded straight to the base, and Initialize is used only to set the
 * listening message.
 */
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.Help.HelpAbsLayerHelper.Communication;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;
using System;

namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    public class ProtocolHost : AsyncSocketListener, IProtocolHost
    {
        public ProtocolHost(ILogger logger) : base(logger)
        {
            Logger = logger;
        }

        private ILogger Logger
        {
            get;
        }

        /// <summary>
        /// Any exception from setting the message is logged and not rethrown, so a caller of
        /// Initialize does not see it.
        /// </summary>
        public void Initialize()
        {
            try
            {
                base.ListeningMessage = "Handler listening to Receiver connections...";
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
            }
        }

        /// <summary>
        /// This and the members below are explicit implementations, reachable only through an
        /// IProtocolHost reference; each forwards to the inherited member, so the port and the
        /// subscribed handlers live in the base listener.
        /// </summary>
        int IProtocolHost.Port
        {
            get
            {
                return base.Port;
            }
            set
            {
                base.Port = value;
            }
        }

        void IProtocolHost.StartListening()
        {
            base.StartListening();
        }

        event EventHandler IProtocolHost.OnReceiveReady
        {
            add
            {
                base.OnReceiveReady += value;
            }
            remove
            {
                base.OnReceiveReady -= value;
            }
        }

        event EventHandler<ReceivedDataEventArgs> IProtocolHost.OnReceivedData
        {
            add
            {
                base.OnReceivedData += value;
            }
            remove
            {
                base.OnReceivedData -= value;
            }
        }
    }
}
