/*
 * Builds the data-model tree shown for installed plugins, and the translators that label its
 * entries. On construction, every IPluginProvider returned by the assembly loader becomes a node
 * holding its translated name and a hierarchy of plugin-type nodes. Each type node has a Plugins
 * child listing plugin keys with their product versions. Providers, types and plugins are recorded
 * in the static registries of PluginLoaderCoreComponent under the same keys used as node names.
 * The translator classes, bound to the PluginLoader domain, take a displayed node or value, read
 * its label or name, and look that key up in the registries to translate the real object.
 */
namespace torneTec.HostCoreServer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using torneTec.HostCoreServer;
    using torneTec.HostCoreServer.DataModel;
    using torneTec.HostCoreServer.DataModelDisplay;
    using torneTec.HostCoreServer.Plugins;
    using torneTec.HostCoreServer.Translation;

    /// <summary>
    /// Adapter that supplies one layout and one "Plugins" data-model context, with otherwise inert
    /// hooks; the tree is built once, in the constructor.
    /// </summary>
    public class PluginStructure : IAdapterPlugin
    {
        private const string LAYOUT_FILE = "embedded://torneTec.Hcs.PluginLoaderCoreComponent:torneTec.HostCoreServer.Properties.InstalledPlugins.layout";
        private const string TREE_NAME = "PluginTree";
        private const string DATA_MODEL_CONTEXT = "Plugins";

        /// <summary>
        /// Translation uses the UI culture that is current on the thread creating the instance;
        /// later culture changes do not affect it.
        /// </summary>
        private ITranslationContext translator = TranslatorFactory.CreateTranslationContext(Thread.CurrentThread.CurrentUICulture.Name);

        private readonly Dictionary<string, IConsistentElement> contexts = new Dictionary<string, IConsistentElement>();

        public PluginStructure()
        {
            // Building the tree fills the static registries as a side effect, so translator
            // lookups only succeed after a PluginStructure has been constructed.
            IConsistentNode dataModelContext = CreatePluginStructue();
            contexts.Add(DATA_MODEL_CONTEXT, dataModelContext);
        }

        public bool CanConfigure(object selectedItem)
        {
            // Only a null selection or this adapter itself counts as configurable.
            if (selectedItem == null || selectedItem == this)
            {
                return true;
            }

            return false;
        }

        public IEnumerable<LayoutStruct> Layouts
        {
            get
            {
                // A single layout, the embedded InstalledPlugins layout, rendered into the tree
                // named PluginTree.
                yield return new LayoutStruct(LAYOUT_FILE, TREE_NAME);
            }
        }

        public IDictionary<string, IConsistentElement> Contexts
        {
            get
            {
                return this.contexts;
            }
        }

        public void OnPropertyHide(IWorkingValue workingValue)
        {
        }

        public void OnPropertyShow(IWorkingValue workingValue)
        {
        }

        public string PreSelectionId
        {
            get
            {
                return null;
            }
        }

        public bool TryGetPreSelectionId(object selectedItem, out string preSelectionId)
        {
            preSelectionId = null;
            return false;
        }

        public string DisplayContext
        {
            get
            {
                return null;
            }
        }

        public void OnConfigurationStatusChanged(ConfigurationStatus status)
        {
        }

        public event EventHandler RefreshDisplay;

        private IConsistentNode CreatePluginStructue()
        {
            IDictionary<string, Exception> problems;
            IList<IPluginProvider> pluginProviders = AssemblyLoader.CreateObjectsWithErrorMessage<IPluginProvider>(string.Empty, string.Empty, out problems);

            // The root is named Plugins, the same key under which the constructor stores it in
            // contexts.
            var dataModelContext = new ConsistentNode(DATA_MODEL_CONTEXT);

            // MetaInformation sits beside PluginProviders at the root and holds the translation
            // domain and resource file entries.
            IConsistentNode metaInformation = CreateMetaInformation();
            dataModelContext.Add(metaInformation);

            var pluginProvidersNode = new ConsistentNode("PluginProviders");
            dataModelContext.Add(pluginProvidersNode);

            foreach (IPluginProvider pluginProvider in pluginProviders)
            {
                IConsistentNode providerNode = CreatePluginStructue(pluginProvider);
                pluginProvidersNode.Add(providerNode);
                // Read after Add, so the count includes this provider: the first provider gets
                // HelpId "01" and the third gets "03"; D2 only pads, so the hundredth gets "100".
                providerNode.Add(new ConsistentValue("HelpId", null, true, true, pluginProvidersNode.Count.ToString("D2"), null));
            }

            return dataModelContext;
        }

        private IConsistentNode CreatePluginStructue(IPluginProvider pluginProvider)
        {
            // The full runtime type name is both the registry key and the node name, and
            // TreeNodeTranslator later looks it up through the tree node's Label.
            string providerKey = pluginProvider.GetType().ToString();
            // Dictionary.Add throws ArgumentException if the key is already present, so two
            // providers of the same runtime type, or a second structure built in one process, stop
            // the build here.
            PluginLoaderCoreComponent.ProviderRegistry.Add(providerKey, pluginProvider);

            var providerNode = new ConsistentNode(providerKey);
            string providerName = Translate(pluginProvider, TranslatableProperty.Name);
            IConsistentValue providerNameProperty = new ConsistentValue("ProviderName", providerName);
            providerNode.Add(providerNameProperty);

            // fill provider structure in node-forest
            foreach (ICfgDeskPlugin plugin in pluginProvider.GetPlugins())
            {
                // Type name plus hash code, e.g. "MyNamespace.MyPlugin#46104728", keeps two
                // instances of one plugin class apart; the same string becomes the value name that
                // the unified value translators resolve.
                string pluginKey = plugin.GetType().ToString() + "#" + plugin.GetHashCode();
                PluginLoaderCoreComponent.PluginRegistry.Add(pluginKey, plugin);

                // Ensures the plugin's whole type hierarchy exists under this provider and returns
                // the node for the plugin's own type.
                IConsistentNode typeNode = GetOrCreateTypeNode(providerNode, plugin.Type);
                IConsistentNode typeContext = typeNode.GetNode(DATA_MODEL_CONTEXT);
                // The value is named by the plugin key and holds the product version, which
                // PluginLoaderUnifiedValueTranslator turns into a "v"-prefixed label.
                var node = new ConsistentValue(pluginKey, plugin.ProductVersion);
                typeContext.Add(node);
            }

            return providerNode;
        }

        private IConsistentNode GetOrCreateTypeNode(IConsistentNode providerNode, ICfgDeskPluginType pluginType)
        {
            // Parents are pushed after the child, so popping yields the chain from the root type
            // down to pluginType.
            var buffer = new Stack<ICfgDeskPluginType>();
            buffer.Push(pluginType);

            while (pluginType.Parent != null)
            {
                pluginType = pluginType.Parent;
                buffer.Push(pluginType);
            }

            // For a type C whose parent is B and grandparent A, the loop pops A, B, C, leaves
            // provider/A/B/C and returns C's node; a later plugin of type B reuses A and B.
            IConsistentNode typeNode = null;
            IConsistentNode currentNode = providerNode;
            while (buffer.Count > 0)
            {
                pluginType = buffer.Pop();
                string typeKey = pluginType.GetType().ToString() + "#" + pluginType.GetHashCode();
                // The indexer overwrites, unlike Add, so a type reached through several plugins or
                // as a shared parent is stored again without error.
                PluginLoaderCoreComponent.TypeRegistry[typeKey] = pluginType;
                // Existing nodes are reused, so sibling types share their common ancestors in the
                // tree.
                if (!currentNode.TryGetNode(typeKey, out typeNode))
                {
                    typeNode = new ConsistentNode(typeKey);
                    string typeName = Translate(pluginType, TranslatableProperty.Name);
                    IConsistentValue typeNameProperty = new ConsistentValue("PluginTypeName", typeName);
                    typeNode.Add(typeNameProperty);
                    // Every type node gets its own Plugins child, which CreatePluginStructue
                    // fetches by that name to hold plugin values.
                    var typeContext = new ConsistentNode(DATA_MODEL_CONTEXT);
                    typeNode.Add(typeContext);
                    currentNode.Add(typeNode);
                }

                currentNode = typeNode;
            }

            return typeNode;
        }

        /// <summary>
        /// A fixed block naming the PluginLoader translation domain and a single resource file
        /// entry, ResourceFile_0.
        /// </summary>
        private static IConsistentNode CreateMetaInformation()
        {
            var translationNode = new ConsistentNode("MetaInformation");
            var translatorNode = new ConsistentNode("Translator");
            translationNode.Add(translatorNode);
            var translationDomain = new ConsistentValue("TranslationDomain", "PluginLoader");
            translatorNode.Add(translationDomain);
            var resourceFilesNode = new ConsistentNode("ResourceFiles");
            translatorNode.Add(resourceFilesNode);
            var resourceFile = new ConsistentValue("ResourceFile_0", "PluginLoader");
            resourceFilesNode.Add(resourceFile);
            return translationNode;
        }

        private string Translate(object entitiy, TranslatableProperty property)
        {
            // The result is cast to string, so a non-string translation throws
            // InvalidCastException, while null passes through.
            return (string)this.translator.Translate(entitiy, property);
        }
    }

    [TranslatorPlugin(typeof(IAdapterTreeNode), Domain = "PluginLoader")]
    public class TreeNodeTranslator : TranslatorPlugin
    {
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return new Dictionary<object, string>(0);
        }

        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            // The node's Label must be a full provider type name present in ProviderRegistry,
            // otherwise the indexer throws KeyNotFoundException.
            var adapterTreeNode = (IAdapterTreeNode)entity;
            IPluginProvider provider = PluginLoaderCoreComponent.ProviderRegistry[adapterTreeNode.Label];
            // A fresh context for the requested language translates the provider object itself
            // instead of the tree node.
            ITranslationContext translationContext = TranslatorFactory.CreateTranslationContext(tc.LanguageCode);
            return translationContext.Translate(provider, property, out translation);
        }
    }

    [TranslatorPlugin(typeof(IAdapterCategory), Domain = "PluginLoader")]
    public class CaetgoryTranslator : TranslatorPlugin
    {
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return new Dictionary<object, string>(0);
        }

        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            var category = (IAdapterCategory)entity;
            // Only categories laid out as PluginType are mapped back to plugin types through their
            // Label; all others are translated as themselves in a fresh context.
            if (category.LayoutId == "PluginType")
            {
                ICfgDeskPluginType provider = PluginLoaderCoreComponent.TypeRegistry[category.Label];
                ITranslationContext translationContext = TranslatorFactory.CreateTranslationContext(tc.LanguageCode);
                return translationContext.Translate(provider, property, out translation);
            }
            else
            {
                ITranslationContext translationContext = TranslatorFactory.CreateTranslationContext(tc.LanguageCode);
                return translationContext.Translate(entity, property, out translation);
            }
        }
    }

    /// <summary>
    /// Binds the generic translator to consistent and read-only values through ConsistentUnifier.
    /// </summary>
    [TranslatorPlugin(typeof(ConsistentValue), Domain = "PluginLoader")]
    [TranslatorPlugin(typeof(ReadOnlyValue), Domain = "PluginLoader")]
    public class PluginLoaderConsistentValueTranslator : PluginLoaderUnifiedValueTranslator
    {
        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            return base.Translate<IConsistentElement, ConsistentUnifier>(entity, property, domain, tc, out translation);
        }
    }

    /// <summary>
    /// Binds the generic translator to working values through WorkingUnifier.
    /// </summary>
    [TranslatorPlugin(typeof(WorkingValue), Domain = "PluginLoader")]
    [TranslatorPlugin(typeof(WorkingReadOnlyValue), Domain = "PluginLoader")]
    public class PluginLoaderWorkingValueTranslator : PluginLoaderUnifiedValueTranslator
    {
        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            return base.Translate<IWorkingElement, WorkingUnifier>(entity, property, domain, tc, out translation);
        }
    }

    [TranslatorPlugin(typeof(ConsistentValue), Domain = "PluginLoader")]
    [TranslatorPlugin(typeof(ReadOnlyValue), Domain = "PluginLoader")]
    public class PluginLoaderUnifiedValueTranslator : TranslatorPlugin
    {
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return new Dictionary<object, string>(0);
        }

        /// <summary>
        /// Element and Unifier let one routine read the name and value from either element family;
        /// Unifier is a struct, so new Unifier() needs no arguments or setup.
        /// </summary>
        public virtual bool Translate<Element, Unifier>(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
           where Element : class
           where Unifier : struct, IUnify<Element>
        {
            translation = null;

            var unifier = new Unifier();
            var element = (Element)entity;
            string elementKey = unifier.GetName(element);

            // The element's name is matched against plugin keys; values created under a type's
            // Plugins node carry such keys.
            if (PluginLoaderCoreComponent.PluginRegistry.TryGetValue(elementKey, out ICfgDeskPlugin plugin))
            {
                // Every property except Label goes to the plugin's own translation; Label shows
                // the version, so ProductVersion "2.1" becomes "v2.1".
                if (property == TranslatableProperty.Name || property != TranslatableProperty.Label)
                {
                    return tc.Translate(plugin, property, out translation);
                }
                else
                {
                    translation = "v" + plugin.ProductVersion;
                    return true;
                }
            }
            else
            {
                // Without a plugin, Name falls back to the key, Label to the element's value and
                // Description to empty, any other property stays null, and false is returned in
                // every case.
                switch (property)
                {
                    case TranslatableProperty.Name:
                        translation = elementKey;
                        break;
                    case TranslatableProperty.Label:
                        translation = unifier.GetValue(element);
                        break;
                    case TranslatableProperty.Description:
                        translation = string.Empty;
                        break;
                }

                return false;
            }
        }
    }

    public interface IPluginLoaderCoreComponent : ICoreComponent
    {
        /// <summary>
        /// Provides the plugin structue which displays all plugins in configuration desk.
        /// </summary>
        object ShowInstalledPlugins();
    }
}
