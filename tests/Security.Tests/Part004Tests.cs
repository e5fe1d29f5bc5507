/*
 * Tests HCSProvider's start and disconnect path. A Collector display is installed in
 * MessageWrapper to catch the messages and is removed in finally. The xUnit collection keeps this
 * class from running in parallel with other tests in "CfgDeskSolution".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.LicenseSet;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.ServiceProvider;
using torneTec.ConfigurationDesk.HcsProvider;
using Xunit;

namespace Security.Tests
{
    // ConnectEarly runs 013's Init.Apply (process-wide solution creator and menu licence gate)
    [Collection("CfgDeskSolution")]
    public class Part004Tests
    {
        /// <summary>
        /// Records only messages passed as IMessage; the object overload discards its argument.
        /// </summary>
        private sealed class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
        }

        /// <summary>
        /// The start's path through the provider: the core starts once and lists its components, the
        /// starting message reaches the installed display, and the disconnect writes the runtime report.
        /// </summary>
        [Fact]
        public void ProviderStartsTheCoreOnceAndDisconnectWritesTheRuntimeReport()
        {
            var collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            string report = Path.Combine(Application.StartupPath, "RuntimeReport.txt");
            // The old report is deleted first, so File.Exists below proves that this disconnect
            // wrote it.
            File.Delete(report);
            try
            {
                // The licence set factory is registered under its interface GUID before the
                // provider is created.
                new ServiceProvider().RegisterService(new LicenseSetFactory(), typeof(ILicenseSetFactory).GUID);
                var provider = new HCSProvider();
                provider.ConnectEarlyMethod();
                Assert.True(provider.StartCoreMethod());
                // A second start returns false.
                Assert.False(provider.StartCoreMethod());
                Assert.Contains(collector.Messages, m => m is torneTec.ConfigurationDesk.HcsProvider.Messages.Info_StartingCore);
                Assert.Equal("CoreProjectManagement", provider.CoreComponentMethod("CoreProjectManagement").Name);
                Assert.Equal(-1, provider.RegisterMessageFilterMethod());

                Assert.True(provider.DisconnectMethod());
                Assert.True(File.Exists(report));
                // A second disconnect returns false.
                Assert.False(provider.DisconnectMethod());
            }
            finally
            {
                MessageWrapper.RemoveDisplay(collector);
            }
        }
    }
}
