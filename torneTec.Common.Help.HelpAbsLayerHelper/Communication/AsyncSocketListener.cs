using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;

namespace torneTec.Common.Help.HelpAbsLayerHelper.Communication
{
    /// <summary>
    /// Listens on localhost (127.0.0.1) at Port. Each connection is read on the thread pool until the
    /// sender closes it, and its text is raised through OnReceivedData.
    /// </summary>
    public class AsyncSocketListener
    {
        public AsyncSocketListener(ILogger logger)
        {
            Logger = logger;
        }

        private ILogger Logger
        {
            get;
        }

        public int Port
        {
            get; set;
        }

        public string ListeningMessage
        {
            get; set;
        }

        public event EventHandler OnReceiveReady;

        public event EventHandler<ReceivedDataEventArgs> OnReceivedData;

        /// <summary>
        /// Binds and accepts connections on the calling thread; returns only when the socket fails.
        /// OnReceiveReady is raised once the socket listens.
        /// </summary>
        public void StartListening()
        {
            try
            {
                using (var listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    listener.Bind(new IPEndPoint(IPAddress.Loopback, Port));
                    listener.Listen(100);
                    Logger.Log(ListeningMessage ?? "Listening on port " + Port, MessageType.Info);
                    OnReceiveReady?.Invoke(this, EventArgs.Empty);

                    while (true)
                    {
                        var handler = listener.Accept();
                        ThreadPool.QueueUserWorkItem(_ => Receive(handler));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Log(exception, MessageType.Error);
            }
        }

        private void Receive(Socket handler)
        {
            try
            {
                using (var reader = new StreamReader(new NetworkStream(handler, true), Encoding.UTF8))
                {
                    var data = reader.ReadToEnd();
                    OnReceivedData?.Invoke(this, new ReceivedDataEventArgs(data));
                }
            }
            catch (Exception exception)
            {
                Logger.Log(exception, MessageType.Error);
            }
        }
    }
}
