using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>Translates entities for one language.</summary>
    public interface ITranslationContext
    {
        /// <summary>Gets the culture name, e.g. "en-US".</summary>
        string LanguageCode { get; }

        object Translate(object entity, TranslatableProperty property);

        object Translate(object entity, TranslatableProperty property, string domain);

        bool Translate(object entity, TranslatableProperty property, out object translation);

        bool Translate(object entity, TranslatableProperty property, string domain, out object translation);
    }

    /// <summary>Translates entities in the language of a given context.</summary>
    public interface ITranslator
    {
        object Translate(object entity, TranslatableProperty property, ITranslationContext context);
    }

    public static class TranslatorFactory
    {
        private static readonly ITranslator translator = new Translator();

        public static ITranslator TranslatorInstance
        {
            get { return translator; }
        }

        /// <summary>Creates a context for the current thread's UI language.</summary>
        public static ITranslationContext CreateTranslationContext()
        {
            return CreateTranslationContext(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        public static ITranslationContext CreateTranslationContext(string languageCode)
        {
            return new TranslationContext(languageCode);
        }

        private class Translator : ITranslator
        {
            public object Translate(object entity, TranslatableProperty property, ITranslationContext context)
            {
                return context.Translate(entity, property);
            }
        }
    }

    /// <summary>
    /// Picks the plugin for an entity: a plugin registered for the requested domain and the
    /// entity's type (or a base type or interface of it, nearest first), else the default plugin
    /// for that type. Without a plugin the translation is the entity's text and false, as where the
    /// plugin gives nothing for a property it does not support (a port's PortName, Description).
    /// </summary>
    internal class TranslationContext : ITranslationContext
    {
        internal TranslationContext(string languageCode)
        {
            LanguageCode = languageCode;
        }

        public string LanguageCode { get; }

        public object Translate(object entity, TranslatableProperty property)
        {
            Translate(entity, property, null, out object translation);
            return translation;
        }

        public object Translate(object entity, TranslatableProperty property, string domain)
        {
            Translate(entity, property, domain, out object translation);
            return translation;
        }

        public bool Translate(object entity, TranslatableProperty property, out object translation)
        {
            return Translate(entity, property, null, out translation);
        }

        public bool Translate(object entity, TranslatableProperty property, string domain, out object translation)
        {
            // Default asks for the text an element is known by: its name.
            property = property == TranslatableProperty.Default ? TranslatableProperty.Name : property;
            TranslatorPlugin plugin = entity == null ? null : TranslatorRegistry.Find(entity.GetType(), domain);
            if (plugin == null)
            {
                translation = entity?.ToString();
                return false;
            }

            bool found = plugin.Translate(entity, property, domain, this, out translation);
            translation = translation ?? (plugin.IsPropertySupported(property) ? null : entity.ToString());
            return found;
        }
    }

    /// <summary>The translator plugins (public classes with <see cref="TranslatorPluginAttribute"/> in the base directory's assemblies) and the translation resources.</summary>
    internal static class TranslatorRegistry
    {
        private static readonly object sync = new object();
        private static List<KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin>> plugins;
        private static readonly Dictionary<string, ResourceManager> resources = new Dictionary<string, ResourceManager>();

        internal static TranslatorPlugin Find(Type entityType, string domain)
        {
            List<KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin>> all = Plugins;
            List<Type> types = TypeChain(entityType);
            if (!string.IsNullOrEmpty(domain))
            {
                TranslatorPlugin plugin = Find(all, types, r => r.Domain == domain);
                if (plugin != null)
                {
                    return plugin;
                }
            }

            return Find(all, types, r => r.DefaultPlugin || string.IsNullOrEmpty(r.Domain));
        }

        /// <summary>Gets the resources of this base name from the loaded assemblies; null if there are none.</summary>
        internal static ResourceManager GetResources(string baseName)
        {
            lock (sync)
            {
                if (!resources.TryGetValue(baseName, out ResourceManager manager))
                {
                    string suffix = "." + baseName + ".resources";
                    foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        string[] names;
                        try
                        {
                            names = assembly.GetManifestResourceNames();
                        }
                        catch (NotSupportedException)
                        {
                            continue;
                        }

                        foreach (string name in names)
                        {
                            if (name == baseName + ".resources" || name.EndsWith(suffix, StringComparison.Ordinal))
                            {
                                manager = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
                                break;
                            }
                        }

                        if (manager != null)
                        {
                            break;
                        }
                    }

                    resources[baseName] = manager;
                }

                return manager;
            }
        }

        private static List<KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin>> Plugins
        {
            get
            {
                lock (sync)
                {
                    if (plugins == null)
                    {
                        plugins = new List<KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin>>();
                        foreach (TranslatorPlugin plugin in AssemblyLoader.CreateObjectsWithErrorMessage<TranslatorPlugin>(string.Empty, string.Empty, out _))
                        {
                            foreach (TranslatorPluginAttribute registration in plugin.GetType().GetCustomAttributes(typeof(TranslatorPluginAttribute), false))
                            {
                                plugins.Add(new KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin>(registration, plugin));
                            }
                        }
                    }

                    return plugins;
                }
            }
        }

        /// <summary>
        /// The first registration (nearest type first) that <paramref name="fits"/>; of several
        /// plugins registered alike, the one derived from the others.
        /// </summary>
        private static TranslatorPlugin Find(List<KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin>> all, List<Type> types, Func<TranslatorPluginAttribute, bool> fits)
        {
            foreach (Type type in types)
            {
                TranslatorPlugin chosen = null;
                foreach (KeyValuePair<TranslatorPluginAttribute, TranslatorPlugin> entry in all)
                {
                    if (entry.Key.EntityType == type && fits(entry.Key) &&
                        (chosen == null || entry.Value.GetType().IsSubclassOf(chosen.GetType())))
                    {
                        chosen = entry.Value;
                    }
                }

                if (chosen != null)
                {
                    return chosen;
                }
            }

            return null;
        }

        /// <summary>The type, its base classes, then its interfaces.</summary>
        private static List<Type> TypeChain(Type type)
        {
            var types = new List<Type>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                types.Add(t);
            }

            types.AddRange(type.GetInterfaces());
            return types;
        }
    }
}
