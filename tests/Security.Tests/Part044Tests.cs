/*
 * Tests for the help protocol: `ProtocolParser` fills a `Command` from a help URL,
 * `HelpMappingResolver` completes it from an in-memory mapping reader, and a TCP host raises the
 * text it receives. `Reader` holds one release entry with one product and one version. `V5` builds
 * that version as 5.0 with one destination in domain "Main" and a jump mapping for software id
 * "100", plus one media entry for domain "Web". `Resolve` first requires the parse to succeed and
 * then runs the resolver on the same command, which the tests inspect. `ListLogger` keeps only
 * error texts, so tests can check what was reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using torneTec.Common.Help.HelpAbsLayerHandler;
using torneTec.Common.Help.HelpAbsLayerHandler.Interfaces;
using torneTec.Common.Help.HelpAbsLayerHelper;
using torneTec.Common.Help.HelpAbsLayerHelper.Communication;
using torneTec.Common.Help.HelpAbsLayerHelper.Enums;
using torneTec.Common.Help.HelpAbsLayerHelper.Logging;
using Xunit;
using Version = torneTec.Common.Help.HelpAbsLayerHandler.Version;

namespace Security.Tests
{
    public class Part044Tests
    {
        private class ListLogger : ILogger
        {
            public readonly List<string> Errors = new List<string>();
            /// <summary>
            /// Messages of other types are dropped. The exception overload below records every
            /// exception's message regardless of type.
            /// </summary>
            public void Log(string message, MessageType messageType) { if (messageType == MessageType.Error) Errors.Add(message); }
            public void Log(Exception exception, MessageType messageType = MessageType.Error) { Errors.Add(exception.Message); }
        }

        private class Reader : IHelpMappingReader
        {
            public Reader(Version version)
            {
                HelpMappings["RLS2020-A"] = new HelpDeskMapping
                {
                    Products = new Products { Product = new[] { new Product { Name = "AppX", Versions = new Versions { Version = new[] { version } } } } }
                };
                // The release allocation maps the key to itself, which is the `Release` value the
                // resolve tests expect.
                HelpMappingReleaseAllocation["RLS2020-A"] = "RLS2020-A";
            }
            public IDictionary<string, HelpDeskMapping> HelpMappings { get; } = new Dictionary<string, HelpDeskMapping>();
            public IDictionary<string, string> HelpMappingReleaseAllocation { get; } = new Dictionary<string, string>();
            public IList<ReleaseSpreadProduct> ReleaseSpreadProducts { get; } = new List<ReleaseSpreadProduct>();
            public void Read() { }
            /// <summary>
            /// Every command gets all mappings, so the selection of the right product and version
            /// rests with the resolver alone.
            /// </summary>
            public IDictionary<string, HelpDeskMapping> SelectHelpMappings(ICommand command) => HelpMappings;
            /// <summary>
            /// The help location is "help" joined with the mapping key, so the expected CHM path
            /// starts with help/RLS2020-A.
            /// </summary>
            public string ReadPathToHelpLocation(KeyValuePair<string, HelpDeskMapping> mapping) => Path.Combine("help", mapping.Key);
        }

        /// <summary>
        /// `FileName` "AppXHelp" becomes the helpset id for HTML help. `Merge` is true on the only
        /// jump mapping, whose `TopicTitle` "Intro" is the expected topic.
        /// </summary>
        private static Version V5(HelpDeskTypeType type, string absPath, string docId) => new Version
        {
            Major = 5, Minor = 0, HelpDeskType = type, Language = LanguageType.ENG,
            Destinations = new Destinations { Destination = new[] { new Destination { Domain = "Main", AbsPath = absPath, FileName = "AppXHelp",
                JumpMappings = new JumpMappings { JumpMapping = new[] { new JumpMapping { SoftwareID = "100", DocID = docId, TopicTitle = "Intro", Merge = true } } } } } },
            MediaCollection = new MediaElement[] { new MediaElementOpenInternet { Domain = "Web", Url = "http://127.0.0.1/media/intro.html" } }
        };

        private static Command Resolve(string url, Version version) => Resolve(url, new Reader(version));

        /// <summary>
        /// The same logger is shared by parser and resolver, but it is not returned; the tests read
        /// errors from the command flags.
        /// </summary>
        private static Command Resolve(string url, Reader reader)
        {
            var logger = new ListLogger();
            var command = new Command();
            Assert.True(new ProtocolParser(logger).Parse(url, command));
            new HelpMappingResolver(logger, reader).ResolveCommand(command);
            return command;
        }

        [Fact]
        public void ParseFillsCommandFromHelpUrl()
        {
            var command = new Command();
            // The user part "me" is expected in `AccessIdentifier`, the host in `Server`, and
            // `ProductUniqueId` takes the caller's name because none is given.
            Assert.True(new ProtocolParser(new ListLogger()).Parse("hlp://me@localhost/Open?Caller=AppX&ProductVersionMajor=5&ShowNavigator=true", command));
            Assert.Equal(CommandType.Open, command.CommandType);
            Assert.Equal("AppX", command.Caller);
            Assert.Equal("AppX", command.ProductUniqueId);
            Assert.Equal("5", command.ProductVersionMajor);
            Assert.Equal("localhost", command.Server);
            Assert.Equal("me", command.AccessIdentifier);
            Assert.True(command.ShowNavigator);
        }

        [Fact]
        public void ParseRejectsRepeatedCaller()
        {
            var logger = new ListLogger();
            var command = new Command { Caller = "old" };
            // A repeated `Caller` does not fail the parse as a whole. The field is cleared to
            // null, dropping the earlier "old", and an error naming the URL is logged.
            Assert.True(new ProtocolParser(logger).Parse("hlp://localhost/Open?Caller=a&Caller=b", command));
            Assert.Null(command.Caller);
            Assert.Contains("Unable to parse 'Caller' from: hlp://localhost/Open?Caller=a&Caller=b", logger.Errors);
        }

        [Fact]
        public void ParseKeepsEncodedSeparatorsInsideTheirValue()
        {
            var command = new Command();
            // Percent-encoded '&', '=' and '#' do not split the query. They appear decoded inside
            // `SearchText`, and the following `Scope` is still read.
            Assert.True(new ProtocolParser(new ListLogger()).Parse("hlp://localhost/Search?Caller=AppX&SearchText=R%26D%20a%3Db%23c&Scope=All", command));
            Assert.Equal(CommandType.Search, command.CommandType);
            Assert.Equal("R&D a=b#c", command.SearchText);
            Assert.Equal("All", command.Scope);
        }

        [Fact]
        public void ParseFailsOnUrlWithoutSchemeAndHost()
        {
            var logger = new ListLogger();
            // Without scheme and host the parse returns false and logs at least one error.
            Assert.False(new ProtocolParser(logger).Parse("Open?Caller=AppX", new Command()));
            Assert.NotEmpty(logger.Errors);
        }

        [Fact]
        public void ResolveChmRequestJumpsIntoMergedFile()
        {
            // `Context=100` matches the jump mapping's software id "100".
            var command = Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Context=100",
                V5(HelpDeskTypeType.CHM, "AppX.chm", "doc100"));
            Assert.True(command.IsValid);
            Assert.False(command.HasErrors());
            Assert.Equal(InternalHelpDeskType.Chm, command.InternalHelpDeskType);
            Assert.Equal("RLS2020-A", command.Release);
            Assert.Equal("en-us", command.Language);
            Assert.Equal("Main", command.Domain);
            // The CHM path is the help location joined with the destination's `AbsPath`, followed
            // by the merged-context suffix. The doc id and topic title come from the matched jump
            // mapping.
            Assert.Equal(Path.Combine("help", "RLS2020-A", "AppX.chm") + ">$global_merged_context", command.HelpFilePath);
            Assert.Equal("doc100", command.HelpDocId);
            Assert.Equal("Intro", command.HelpTopicTitle);
        }

        [Fact]
        public void ResolveHtmlRequestBuildsHelpServerCommand()
        {
            // For HTML help the `AbsPath` is expected as the master helpset id and the `FileName`
            // as the helpset id. The doc id "externalid=Page1&anchor=a2" is split into
            // `ExternalId` "Page1" and `Anchor` "a2".
            var command = Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Context=100",
                V5(HelpDeskTypeType.HTML, "masterset", "externalid=Page1&anchor=a2"));
            Assert.False(command.HasErrors());
            Assert.Equal(InternalHelpDeskType.Cobrili, command.InternalHelpDeskType);
            Assert.Equal("masterset", command.MasterHelpsetId);
            Assert.Equal("AppXHelp", command.HelpsetId);
            Assert.Equal("Page1", command.ExternalId);
            Assert.Equal("a2", command.Anchor);
            Assert.Equal("RLS2020-A", command.Release);
        }

        [Fact]
        public void ResolveHtmlRequestTakesBracedMasterHelpsetId()
        {
            // A braced master helpset id is kept with its braces, and a doc id without an anchor
            // still gives the external id.
            var command = Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Context=100",
                V5(HelpDeskTypeType.HTML, "{14d96a82-aab7-427e-9024-ea5789c35e5c}", "externalid=Page1"));
            Assert.Equal("{14d96a82-aab7-427e-9024-ea5789c35e5c}", command.MasterHelpsetId);
            Assert.Equal("Page1", command.ExternalId);
        }

        [Fact]
        public void ResolveTakesChmVersionOfALaterMappingAfterAnOnlineOne()
        {
            // The first mapping offers version 5.0 only as Online help and a second mapping offers
            // it as CHM. The resolver is expected to keep searching and end with the CHM entry.
            var reader = new Reader(V5(HelpDeskTypeType.Online, "AppX.chm", "doc100"));
            reader.HelpMappings["RLS2020-B"] = new HelpDeskMapping
            {
                Products = new Products { Product = new[] { new Product { Name = "AppX", Versions = new Versions { Version = new[] { V5(HelpDeskTypeType.CHM, "AppX.chm", "doc100") } } } } }
            };
            var command = Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Context=100", reader);
            Assert.True(command.IsValid);
            Assert.Equal(InternalHelpDeskType.Chm, command.InternalHelpDeskType);
        }

        [Fact]
        public void ResolveFixedHelpsetGetsNeutralRelease()
        {
            var version = V5(HelpDeskTypeType.HTML, "masterset", "externalid=Page1");
            // Only the destination's file name changes here, and that alone is expected to turn
            // the release into "N.N.".
            version.Destinations.Destination[0].FileName = "torneTecContact";
            Assert.Equal("N.N.", Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Context=100", version).Release);
        }

        [Fact]
        public void ResolveMediaRequestTakesMediaCollectionEntry()
        {
            // `OpenMedia` with `Domain=Web` selects the media entry instead of a destination, and
            // its URL becomes both `Url` and `HelpFilePath`.
            var command = Resolve("hlp://localhost/OpenMedia?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Domain=Web",
                V5(HelpDeskTypeType.CHM, "AppX.chm", "doc100"));
            Assert.Equal("http://127.0.0.1/media/intro.html", command.Url);
            Assert.Equal("http://127.0.0.1/media/intro.html", command.HelpFilePath);
        }

        [Fact]
        public void ResolveUnknownProductOrVersionSetsError()
        {
            var version = V5(HelpDeskTypeType.CHM, "AppX.chm", "doc100");
            // An unknown caller is expected to set `ErrorProductFound` and leave no path. A major
            // version 7, which the mapping lacks, sets `ErrorVersionNotFound`.
            var product = Resolve("hlp://localhost/Open?Caller=AppY&ProductVersionMajor=5&ProductVersionMinor=0", version);
            Assert.True(product.ErrorProductFound);
            Assert.Null(product.HelpFilePath);
            Assert.True(Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=7&ProductVersionMinor=0", version).ErrorVersionNotFound);
        }

        [Fact]
        public void ResolveUnknownDomainSetsError()
        {
            // Only "Main" exists among the destinations, so "Other" sets `ErrorDomainNotFound`.
            var command = Resolve("hlp://localhost/Open?Caller=AppX&ProductVersionMajor=5&ProductVersionMinor=0&Domain=Other",
                V5(HelpDeskTypeType.CHM, "AppX.chm", "doc100"));
            Assert.True(command.ErrorDomainNotFound);
        }

        [Fact]
        public void HostRaisesReceivedText()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so the host can take that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            IProtocolHost host = new ProtocolHost(new ListLogger());
            // `Initialize` runs before the port is assigned.
            host.Initialize();
            host.Port = port;
            var ready = new ManualResetEventSlim();
            string received = null;
            var done = new ManualResetEventSlim();
            // `OnReceiveReady` marks the moment the host listens. The client connects only after
            // that, and the wait gives up after 5 seconds.
            host.OnReceiveReady += (s, e) => ready.Set();
            host.OnReceivedData += (s, e) => { received = e.Data; done.Set(); };
            // The listening loop blocks, so it runs on a background thread that does not keep the
            // test process alive.
            new Thread(host.StartListening) { IsBackground = true }.Start();
            Assert.True(ready.Wait(5000));

            // The client sends the URL as UTF-8 and closes at the end of the `using` block. The
            // host is expected to raise the whole text in one `OnReceivedData`.
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var bytes = Encoding.UTF8.GetBytes("hlp://localhost/Open?Caller=AppX");
                client.GetStream().Write(bytes, 0, bytes.Length);
            }

            Assert.True(done.Wait(5000));
            Assert.Equal("hlp://localhost/Open?Caller=AppX", received);
        }
    }
}
