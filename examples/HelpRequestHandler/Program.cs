/*
 * Loads one help mapping from inline XML and starts a TCP listener on a background thread. Once
 * the listener reports ready, the program sends two help URLs to it, each on its own connection.
 * Each received string is parsed into a Command, resolved against the mapping and printed. Every
 * receipt counts down a latch whether or not it parsed, and Main returns 0 only if both receipts
 * arrive within five seconds of the last send. The first URL asks for the product, version and
 * context that the mapping holds, and the second names a product that the mapping does not
 * contain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using torneTec.Common.Help.HelpAbsLayerHandler;
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;

// The help handler's host part: listens on 127.0.0.1, parses each help URL it receives, resolves it
// against a help mapping and prints the resolved request. A client sends two requests.
internal static class Program
{
    /// <summary>
    /// One product, AppX 5.0, with CHM help in English; its single jump mapping links software id
    /// 100 to topic_100.htm.
    /// </summary>
    private const string MappingXml = @"<HelpDeskMapping><Products>
  <Product Name='AppX'><Versions>
    <Version Major='5' Minor='0' HelpDeskType='CHM' Language='ENG'>
      <Destinations>
        <Destination Domain='Main' AbsPath='AppX.chm' FileName='AppX.chm'>
          <JumpMappings><JumpMapping SoftwareID='100' DocID='topic_100.htm' TopicTitle='Getting Started' Merge='true'/></JumpMappings>
        </Destination>
      </Destinations>
    </Version>
  </Versions></Product>
</Products></HelpDeskMapping>";

    private class ConsoleLogger : ILogger
    {
        public void Log(string message, MessageType messageType) => Console.WriteLine($"  [{messageType}] {message}");
        public void Log(Exception exception, MessageType messageType = MessageType.Error) => Console.WriteLine($"  [{messageType}] {exception.Message}");
    }

    private class MappingReader : IHelpMappingReader
    {
        public IDictionary<string, HelpDeskMapping> HelpMappings { get; } = new Dictionary<string, HelpDeskMapping>();
        public IDictionary<string, string> HelpMappingReleaseAllocation { get; } = new Dictionary<string, string>();
        public IList<ReleaseSpreadProduct> ReleaseSpreadProducts { get; } = new List<ReleaseSpreadProduct>();

        public void Read()
        {
            // The mapping is stored under a release key, and the allocation maps that key to
            // itself.
            HelpMappings["RLS2020-A"] = (HelpDeskMapping)new XmlSerializer(typeof(HelpDeskMapping)).Deserialize(new StringReader(MappingXml));
            HelpMappingReleaseAllocation["RLS2020-A"] = "RLS2020-A";
        }

        /// <summary>
        /// The command is ignored: every command is resolved against all loaded mappings.
        /// </summary>
        public IDictionary<string, HelpDeskMapping> SelectHelpMappings(ICommand command) => HelpMappings;
        /// <summary>
        /// Yields a relative path made of "Help" and the release key.
        /// </summary>
        public string ReadPathToHelpLocation(KeyValuePair<string, HelpDeskMapping> mapping) => Path.Combine("Help", mapping.Key);
    }

    private static int Main(string[] args)
    {
        // int.Parse throws if the first argument is not a number.
        var port = args.Length > 0 ? int.Parse(args[0]) : 11000;
        var logger = new ConsoleLogger();
        var reader = new MappingReader();
        reader.Read();
        var parser = new ProtocolParser(logger);
        var resolver = new HelpMappingResolver(logger, reader);
        var requests = new[]
        {
            "hlp://user@localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Context=100",
            "hlp://user@localhost/Open?Caller=AppY&ProductVersionMajor=1&ProductVersionMinor=0"
        };
        // Counts one signal per request, so the final wait succeeds only when both have been
        // handled.
        var handled = new CountdownEvent(requests.Length);

        IProtocolHost host = new ProtocolHost(logger);
        host.Initialize();
        host.Port = port;
        host.OnReceivedData += (s, e) =>
        {
            // The request array serves as the lock object, so receipts are handled one at a time
            // even if the event is raised from several threads.
            lock (requests)
            {
                Console.WriteLine("Received: " + e.Data);
                var command = new Command();
                // When parsing fails, nothing is printed, but the latch is still signalled.
                if (parser.Parse(e.Data, command))
                {
                    resolver.ResolveCommand(command);
                    // The printed validity requires both IsValid and no recorded errors.
                    Console.WriteLine($"Resolved: {command.CommandType} {command.ProductName} {command.ProductVersionMajor}.{command.ProductVersionMinor} " +
                                      $"valid={command.IsValid && !command.HasErrors()} type={command.InternalHelpDeskType} release={command.Release} " +
                                      $"file={command.HelpFilePath} doc={command.HelpDocId} title={command.HelpTopicTitle} " +
                                      $"productNotFound={command.ErrorProductFound}");
                }
                handled.Signal();
            }
        };
        // The sends wait for OnReceiveReady, so no client connects before StartListening is
        // accepting connections.
        var ready = new ManualResetEventSlim();
        host.OnReceiveReady += (s, e) => ready.Set();
        new Thread(host.StartListening) { IsBackground = true }.Start();
        if (!ready.Wait(5000))
        {
            Console.WriteLine("Listener did not start.");
            return 1;
        }

        foreach (var request in requests)
        {
            // Each request gets its own connection, which is closed when the client is disposed;
            // the 200 ms pause spaces out the receipts.
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var bytes = Encoding.UTF8.GetBytes(request);
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
            Thread.Sleep(200);
        }

        return handled.Wait(5000) ? 0 : 1;
    }
}
