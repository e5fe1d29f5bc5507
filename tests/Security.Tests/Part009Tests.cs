/*
 * Checks how the plugin loader shows installed plugins as a tree of nodes and values, and how that
 * tree and its working copies behave. A provider in this assembly hands out two plugins that share
 * one static type object, so the loader builds one type node for it holding both versions. The
 * helpers fetch the "Plugins" context of a fresh loader tree and the provider's node below
 * "PluginProviders". The other tests cover labels through the model's translation domain, the
 * embedded layout resource, parent-child rules and paths, and working values that stay pending
 * until committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer.DataModelDisplay;
using torneTec.HostCoreServer.Plugins;
using torneTec.HostCoreServer.Translation;
using Xunit;

namespace Security.Tests
{
    // Found by PluginLoaderCoreComponent through AssemblyLoader (public, parameterless constructor).
    public class Part009PluginProvider : IPluginProvider
    {
        /// <summary>
        /// One instance for both plugins, so both report the same type object and share one type
        /// node.
        /// </summary>
        internal static readonly Part009PluginType SharedType = new Part009PluginType();

        public IEnumerable<ICfgDeskPlugin> GetPlugins()
        {
            return new ICfgDeskPlugin[] { new Part009Plugin("2.1.0"), new Part009Plugin("3.0.1") };
        }
    }

    public class Part009PluginType : ICfgDeskPluginType
    {
        public ICfgDeskPluginType Parent => null;
    }

    public class Part009Plugin : ICfgDeskPlugin
    {
        public Part009Plugin(string version)
        {
            ProductVersion = version;
        }

        public ICfgDeskPluginType Type => Part009PluginProvider.SharedType;

        public string ProductVersion { get; }
    }

    public class Part009Tests
    {
        private static IConsistentNode Plugins()
        {
            // Each call builds a new loader component and a new tree.
            var structure = (IAdapterPlugin)new PluginLoaderCoreComponent().ShowInstalledPlugins();
            return (IConsistentNode)structure.Contexts["Plugins"];
        }

        private static IConsistentNode ProviderNode()
        {
            // A provider node is named by the provider's full type name below "PluginProviders".
            return Plugins().GetNode("PluginProviders\\" + typeof(Part009PluginProvider).FullName);
        }

        [Fact]
        public void ProviderWithTwoPluginsOfOneTypeGivesOneTypeNodeWithTwoValues()
        {
            IConsistentNode provider = ProviderNode();
            Assert.Equal(typeof(Part009PluginProvider).FullName, provider.GetValue("ProviderName").Value);
            // HelpId is a two-digit string from 01 to 09.
            Assert.Matches("^0[1-9]$", (string)provider.GetValue("HelpId").Value);
            IConsistentNode[] typeNodes = provider.OfType<IConsistentNode>().ToArray();
            Assert.Single(typeNodes);
            // A type node's name is the type's full name, then "#", then the hash code of that
            // type instance.
            Assert.Equal(typeof(Part009PluginType).FullName + "#" + Part009PluginProvider.SharedType.GetHashCode(), typeNodes[0].Name);
            IConsistentValue[] plugins = typeNodes[0].GetNode("Plugins").OfType<IConsistentValue>().ToArray();
            // The versions are sorted before comparing, so the order in which the plugins come out
            // does not matter.
            Assert.Equal(new[] { "2.1.0", "3.0.1" }, plugins.Select(p => (string)p.Value).OrderBy(v => v));
            Assert.All(plugins, p => Assert.StartsWith(typeof(Part009Plugin).FullName + "#", p.Name));
            Assert.Equal("PluginLoader", Plugins().GetValue("MetaInformation\\Translator\\TranslationDomain").Value);
        }

        [Fact]
        public void LabelOfAPluginValueIsItsVersionThroughTheModelsDomain()
        {
            // Single fails unless exactly one type node and exactly one value for version 2.1.0
            // exist.
            IConsistentValue plugin = ProviderNode().OfType<IConsistentNode>().Single().GetNode("Plugins")
                .OfType<IConsistentValue>().Single(p => (string)p.Value == "2.1.0");
            ITranslationContext context = TranslatorFactory.CreateTranslationContext("en-US");

            // No domain given: the default value translator takes the domain from the model.
            Assert.Equal("v2.1.0", context.Translate(plugin, TranslatableProperty.Label));
            // A working node over the same root, found by the value's path relative to that root,
            // gives the same label as the consistent value.
            Assert.True(new WorkingNode(plugin.Root).TryGetValue(plugin.GetRelativePath(plugin.Root), out IWorkingValue working));
            Assert.Equal("v2.1.0", context.Translate(working, TranslatableProperty.Label));
        }

        [Fact]
        public void LayoutResourceNamesThePluginTree()
        {
            var structure = (IAdapterPlugin)new PluginLoaderCoreComponent().ShowInstalledPlugins();
            LayoutStruct layout = structure.Layouts.Single();
            string[] parts = layout.LayoutFile.Substring("embedded://".Length).Split(':');
            using (Stream stream = typeof(PluginLoaderCoreComponent).Assembly.GetManifestResourceStream(parts[1]))
            {
                Assert.Equal("torneTec.Hcs.PluginLoaderCoreComponent", typeof(PluginLoaderCoreComponent).Assembly.GetName().Name);
                // The layout's tree name must appear as a Name attribute in the embedded resource.
                Assert.Contains("Name=\"" + layout.TreeName + "\"", new StreamReader(stream).ReadToEnd());
            }
        }

        [Fact]
        public void ChildBelongsToOneParentAndNamesAreUnique()
        {
            var root = new ConsistentNode("root");
            var node = new ConsistentNode("node");
            root.Add(node);
            var value = new ConsistentValue("value", 1);
            node.Add(value);

            Assert.Same(root, value.Root);
            Assert.Same(value, root.GetValue("node\\value"));
            // Paths are resolved step by step: ".." goes up to root, "node" comes back down, "."
            // stays put.
            Assert.Same(value, node.GetValue("..\\node\\.\\value"));
            // Relative paths begin with ".\\" for the node they are measured from.
            Assert.Equal(".\\node\\value", value.GetRelativePath(root));
            // A child that already has a parent cannot be added again; it must be removed first.
            Assert.Throws<InvalidOperationException>(() => root.Add(value));
            Assert.Throws<ArgumentException>(() => node.Add(new ConsistentValue("value", 2)));
            // Adding an ancestor below its own descendant would make a cycle and is refused.
            Assert.Throws<InvalidOperationException>(() => node.Add(root));
            // A path that ends at a value is not a node.
            Assert.False(root.TryGetNode("node\\value", out _));

            Assert.True(node.Remove(value));
            Assert.Null(value.Parent);
            root.Add(value);
            Assert.Same(root, value.Parent);
        }

        [Fact]
        public void WorkingValueIsPendingUntilCommittedAndRaisesActionsOnTheConsistentValue()
        {
            var node = new ConsistentNode("root");
            var button = new ConsistentValue("Button", "", true, false, false);
            // Level starts at 1 and its range holds only 1 and 2.
            var level = new ConsistentValue("Level", "V", true, false, 1, new ItemRange<int>(new[] { 1, 2 }));
            node.Add(button);
            node.Add(level);
            var senders = new List<object>();
            button.ActionEvent += (sender, e) => senders.Add(sender);
            // OnlyCustomActions is also attached here, but customActions stays 0 after the set and
            // the commit below, so its attribute keeps it to custom actions.
            button.ActionEvent += OnlyCustomActions;
            node.ActionEvent += OnlyCustomActions;

            var working = (IWorkingNode)node.CreateWorking();
            IWorkingValue workingButton = working.GetValue("Button");
            workingButton.Value = true;

            // Setting the working value leaves the consistent value untouched until Commit.
            Assert.Equal(false, button.Value);
            // The action fires at once on the write, with the working value, not the consistent
            // one, as sender.
            Assert.Equal(new object[] { workingButton }, senders);
            Assert.True(working.Commit());
            Assert.Equal(true, button.Value);
            // Commit raises the action a second time, again from the working value.
            Assert.Equal(new object[] { workingButton, workingButton }, senders);

            working.GetValue("Level").Value = 3;
            // 3 is outside the range {1, 2}, so Check fails, Commit refuses and the consistent
            // value stays 1.
            Assert.Equal(CheckResultCode.Failed, working.Check());
            Assert.False(working.Commit());
            Assert.Equal(1, level.Value);

            Assert.Equal(0, customActions);
            working.FireCustomAction(new CustomActionEventArgs());
            Assert.Equal(1, customActions);
        }

        /// <summary>
        /// xUnit makes a new test class instance for each test, so this count starts at 0 in each.
        /// </summary>
        private int customActions;

        [Action(ActionTarget.CustomAction)]
        private void OnlyCustomActions(object sender, ActionEventArgs e)
        {
            customActions++;
        }
    }
}
