// Stand-in for the frame host program (the outside XDesk frame): its help manager service. A help
// request of a component becomes a request of the help abstraction layer (044's protocol,
// hlp://localhost/Open?Caller=..&Context=<help id>) and is sent to the help handler process on its
// port of this machine (044's default port, 11000); the request and whether a handler took it are
// recorded. The stand-in starts no help viewer.
using System;
using System.Net.Sockets;
using System.Text;
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.HelpAccess;

namespace torneTec.XDeskFrameLib2
{
    public partial class XDeskFrame
    {
        private sealed class FrameHelpManager : IHelpManager, IHelpRequestSender
        {
            private readonly XDeskFrame frame;

            internal FrameHelpManager(XDeskFrame frame)
            {
                this.frame = frame;
            }

            public int Port { get; set; } = 11000;

            public bool ReadyToSend { get { return Port > 0; } }

            /// <summary>The topic of the help id (in the help file's domain, if one is named); the finder shows the help's navigator too.</summary>
            public void DisplayHelp(string helpFile, int helpId, HelpCommands command, int data)
            {
                string[] version = frame.application.Version.Split('.');
                var request = new StringBuilder("hlp://localhost/Open?Caller=" + Uri.EscapeDataString(frame.application.Name));
                request.Append("&ProductVersionMajor=" + version[0] + "&ProductVersionMinor=" + version[1] + "&Context=" + helpId);
                if (!string.IsNullOrEmpty(helpFile))
                {
                    request.Append("&Domain=" + Uri.EscapeDataString(helpFile));
                }
                if (command == HelpCommands.Finder)
                {
                    request.Append("&ShowNavigator=true");
                }
                Send(request.ToString());
            }

            public void Send(string protocol)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", Port))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(protocol);
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                    frame.Record.Add("help " + protocol + ": sent to the help handler on port " + Port);
                }
                catch (SocketException)
                {
                    frame.Record.Add("help " + protocol + ": no help handler on port " + Port);
                }
            }
        }
    }
}
