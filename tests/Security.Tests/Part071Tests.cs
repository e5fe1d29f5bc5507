using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.PlatformNavigator;
using Xunit;

namespace Security.Tests
{
    public class Part071Tests : IClassFixture<X11Display>
    {
        private sealed class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
        }

        private static PlatformNavigatorController Embed(Form form)
        {
            var navigator = new PlatformNavigatorController();
            navigator.UseTreeListView(false, false);
            navigator.Create(form.Handle.ToInt32(), null);
            navigator.SetContentSize(300, 200);
            return navigator;
        }

        [Fact]
        public void EmbeddedNavigatorWithoutDevicesShowsTheDefaultNode()
        {
            using (var form = new Form())
            {
                PlatformNavigatorController navigator = Embed(form);
                string text;
                Assert.Equal("DefaultNode", navigator.SelectedDevice(out text));
                Assert.Equal("Root Node", text);
                Assert.True(form.Controls.Count == 1, "the navigator's control is placed into the host window");
                navigator.DestroyPlatformNavigator();
            }
        }

        [Fact]
        public void ExpansionStateThatCannotBeWrittenIsReported()
        {
            var collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            try
            {
                using (var form = new Form())
                {
                    PlatformNavigatorController navigator = Embed(form);
                    string missing = Path.Combine(Path.GetTempPath(), "no-such-folder-071", "state.mmf");
                    navigator.SaveExpansionState(missing);
                    BaseMessage message = collector.Messages.OfType<BaseMessage>().First(m => m.ModuleName == "PlatformNavigator");
                    Assert.Equal(2093, message.MessageCode);
                    Assert.Equal(missing, message.Parameters[0]);
                    navigator.DestroyPlatformNavigator();
                }
            }
            finally
            {
                MessageWrapper.RemoveDisplay(collector);
            }
        }

        [Fact]
        public void SavedExpansionStateIsRestored()
        {
            using (var form = new Form())
            {
                PlatformNavigatorController navigator = Embed(form);
                string file = Path.Combine(Path.GetTempPath(), "part071-state.mmf");
                navigator.SaveExpansionState(file);
                Assert.Contains("Root Node", File.ReadAllText(file));
                navigator.RestoreExpansionState(file);
                string text;
                Assert.Equal("DefaultNode", navigator.SelectedDevice(out text));
                navigator.DestroyPlatformNavigator();
            }
        }
    }
}
