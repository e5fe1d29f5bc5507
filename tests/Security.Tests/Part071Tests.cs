/*
 * Drives the platform navigator inside a WinForms form, with one X11Display fixture created for
 * the whole class. Embed creates the navigator in the form's window, and each test destroys it
 * before the form is disposed. Messages the navigator reports reach the Collector once
 * MessageWrapper has it installed as a display. HostNodes acts as a host whose device tree the
 * navigator walks through first and next callbacks. The tests read back the tree's node texts, the
 * selected device and the saved expansion state file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.PlatformNavigator;
using Xunit;

namespace Security.Tests
{
    public class Part071Tests : IClassFixture<X11Display>
    {
        /// <summary>
        /// Records every IMessage shown so that a test can search them; plain objects are dropped.
        /// </summary>
        private sealed class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); }
            public void Show(object obj) { }
        }

        /// <summary>
        /// Turns both tree list flags off before Create, hands the navigator the form's window
        /// handle as an int, then sizes its content to 300 by 200.
        /// </summary>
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
                // With no device added, the default node is selected, and its text is Root Node.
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
            // The collector is installed before the navigator exists so that the report from the
            // failed save reaches it, and the finally block removes it again.
            MessageWrapper.InstallDisplay(collector);
            try
            {
                using (var form = new Form())
                {
                    PlatformNavigatorController navigator = Embed(form);
                    // The folder does not exist, so the save cannot create the file.
                    string missing = Path.Combine(Path.GetTempPath(), "no-such-folder-071", "state.mmf");
                    navigator.SaveExpansionState(missing);
                    // First throws if the navigator reported nothing under its own module name.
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
                // The saved state is text that contains the root node's text.
                Assert.Contains("Root Node", File.ReadAllText(file));
                // Restoring the file just written leaves the default node selected.
                navigator.RestoreExpansionState(file);
                string text;
                Assert.Equal("DefaultNode", navigator.SelectedDevice(out text));
                navigator.DestroyPlatformNavigator();
            }
        }
        /// <summary>A host's device nodes: one device (Dev1 unless named) with one board.</summary>
        private sealed class HostNodes : INavigatorNodes
        {
            public string Root = "Dev1";
            /// <summary>
            /// Advances the cursor; past the last name it sets index -1 and an empty name, which
            /// ends the list.
            /// </summary>
            private static void Next(string[] names, ref long index, ref string name)
            {
                index++;
                if (index < names.Length) { name = names[index]; } else { index = -1; name = ""; }
            }
            /// <summary>
            /// Only the root device has a child, so a walk below the board ends at once.
            /// </summary>
            private string[] Children(string node) { return node == Root ? new[] { "Board1" } : new string[0]; }
            /// <summary>
            /// The first calls reset the index to -1, so Next moves it to 0 and returns the first
            /// name.
            /// </summary>
            public void GetFirstRootNode(ref long index, ref string nodeName) { index = -1; Next(new[] { Root }, ref index, ref nodeName); }
            public void GetNextRootNode(ref long index, ref string nodeName) { Next(new[] { Root }, ref index, ref nodeName); }
            public void GetFirstSubNode(string nodeName, ref long index, ref string subNodeName) { index = -1; Next(Children(nodeName), ref index, ref subNodeName); }
            public void GetNextSubNode(string parentNodeName, ref long index, ref string subNodeName) { Next(Children(parentNodeName), ref index, ref subNodeName); }
            public string DeviceText = "Dev1 text";
            /// <summary>
            /// Only the node named Dev1 takes DeviceText, which a test changes; every other node,
            /// Dev2 included, gets its name plus text.
            /// </summary>
            public void GetNodeText(string nodeName, out string text) { text = nodeName == "Dev1" ? DeviceText : nodeName + " text"; }
            public void GetNodeTreeIcon(string nodeName, out int imageIndex) { imageIndex = 0; }
            public void GetNodeStateOverlay(string nodeName, out int imageIndex) { imageIndex = -1; }
            public void GetNodeAttribute(string nodeName, int attributeId, ref object value) { }
            public void GetFirstMenuItem(string nodeName, ref int menuId) { menuId = -1; }
            public void GetNextMenuItem(string nodeName, ref int menuId) { menuId = -1; }
            public void GetFirstSubMenuItem(string nodeName, int menuId, ref int subMenuId) { subMenuId = -1; }
            public void GetMenuItemAttribute(string nodeName, int menuId, int attributeId, ref object value) { }
            public void CallMenuItemHandler(string nodeName, int menuId, ref object deviceName, ref object view, ref object oldValue, ref object icon) { }
        }

        /// <summary>
        /// Lists node texts depth first, each node before its children.
        /// </summary>
        private static IEnumerable<string> Texts(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node.Text;
                foreach (string text in Texts(node.Nodes)) yield return text;
            }
        }

        [Fact]
        public void HostDeviceNodesFillTheTreeAndAnUpdatedNodeShowsItsNewText()
        {
            using (var form = new Form())
            {
                PlatformNavigatorController navigator = Embed(form);
                var nodes = new HostNodes();
                navigator.AddDevice(nodes);
                navigator.UpdateTree();
                // The TreeView is searched among the children and grandchildren of the form's one
                // control, which the navigator placed there.
                TreeView tree = form.Controls[0].Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<TreeView>().First();
                Assert.Equal(new[] { "Dev1 text", "Board1 text" }, Texts(tree.Nodes).ToArray());
                // the host renames its device and asks the navigator to update the node it shows
                nodes.DeviceText = "X";
                // The node is named by its id and its old text; afterwards the tree shows the new
                // text X taken from the host.
                navigator.UpdateNode("Dev1", "Dev1 text");
                Assert.Equal(new[] { "X", "Board1 text" }, Texts(tree.Nodes).ToArray());
                // a second device is added below the first, which keeps its node and board
                navigator.AddDevice(new HostNodes { Root = "Dev2" });
                navigator.UpdateTree();
                // Dev2 also names its child Board1, so its board shows Board1 text too.
                Assert.Equal(new[] { "X", "Board1 text", "Dev2 text", "Board1 text" }, Texts(tree.Nodes).ToArray());
                navigator.DestroyPlatformNavigator();
            }
        }

        [Fact]
        public void TreeUpdateAfterDestroyIsIgnored()
        {
            using (var form = new Form())
            {
                PlatformNavigatorController navigator = Embed(form);
                navigator.DestroyPlatformNavigator();
                // The test passes if this call returns without throwing after the navigator is
                // gone.
                navigator.UpdateTree();
            }
        }
    }
}
