using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Registers a <see cref="TranslatorPlugin"/> for entities of <see cref="EntityType"/> (and
    /// types derived from it): for one <see cref="Domain"/>, or as the plugin used when no domain
    /// plugin fits (<see cref="DefaultPlugin"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class TranslatorPluginAttribute : Attribute
    {
        public TranslatorPluginAttribute(Type entityType)
        {
            EntityType = entityType;
        }

        public Type EntityType { get; }

        public string Domain { get; set; }

        public bool DefaultPlugin { get; set; }
    }

    /// <summary>
    /// Base of the translators. <see cref="Translate"/> looks the entity's resource keys
    /// (<see cref="GetEntityKeys"/>) up in its resource files (<see cref="ResolveResourceFilenames"/>)
    /// for the context's language; what is not found gets <see cref="GetDefaultReturnValue"/>. Every
    /// text is passed through <see cref="FormatReturnValue"/>.
    /// </summary>
    public abstract class TranslatorPlugin
    {
        /// <summary>Maps each raw item (the name, the value, ...) to the resource key of its text.</summary>
        protected abstract Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property);

        public virtual bool IsPropertySupported(TranslatableProperty property)
        {
            return true;
        }

        /// <summary>
        /// Translates <paramref name="property"/> of <paramref name="entity"/>. For
        /// <see cref="TranslatableProperty.Values"/> the translation is a dictionary value -> text.
        /// Returns true if every text came from a resource.
        /// </summary>
        public virtual bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            translation = null;
            if (!IsPropertySupported(property))
            {
                return false;
            }

            Dictionary<object, string> keys = GetEntityKeys(entity, property) ?? new Dictionary<object, string>();
            IList<string> files = ResolveResourceFilenames(entity, domain);
            CultureInfo culture = CultureInfo.GetCultureInfo(tc.LanguageCode ?? string.Empty);
            bool found = true;
            if (property == TranslatableProperty.Values)
            {
                var texts = new Dictionary<object, object>();
                foreach (KeyValuePair<object, string> key in keys)
                {
                    texts[key.Key] = TranslateKey(entity, property, key, files, culture, domain, tc, ref found);
                }

                translation = texts;
                return found;
            }

            if (keys.Count == 0)
            {
                translation = Format(GetDefaultReturnValue(entity, property, null, domain, tc), entity, property, domain, tc);
                return false;
            }

            foreach (KeyValuePair<object, string> key in keys)
            {
                string text = Lookup(files, key.Value, culture);
                if (text != null)
                {
                    translation = Format(text, entity, property, domain, tc);
                    return true;
                }
            }

            KeyValuePair<object, string> first = default(KeyValuePair<object, string>);
            foreach (KeyValuePair<object, string> key in keys)
            {
                first = key;
                break;
            }

            translation = Format(GetDefaultReturnValue(entity, property, first.Key, domain, tc), entity, property, domain, tc);
            return false;
        }

        /// <summary>The base names of the resources that hold the texts; by default the domain.</summary>
        protected virtual IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return string.IsNullOrEmpty(domain) ? new List<string>() : new List<string> { domain };
        }

        /// <summary>Finishes a found or default text; by default it is left as it is.</summary>
        protected virtual object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            return translatedData;
        }

        /// <summary>The text when no resource holds one; by default the raw item's text.</summary>
        protected virtual object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            return value?.ToString();
        }

        private object TranslateKey(object entity, TranslatableProperty property, KeyValuePair<object, string> key, IList<string> files, CultureInfo culture, string domain, ITranslationContext tc, ref bool found)
        {
            string text = Lookup(files, key.Value, culture);
            if (text != null)
            {
                return Format(text, entity, property, domain, tc);
            }

            found = false;
            return Format(GetDefaultReturnValue(entity, property, key.Key, domain, tc), entity, property, domain, tc);
        }

        private object Format(object text, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            return text == null ? null : FormatReturnValue(text, entity, property, domain, tc);
        }

        private static string Lookup(IList<string> files, string key, CultureInfo culture)
        {
            if (files == null)
            {
                return null;
            }

            foreach (string file in files)
            {
                ResourceManager resources = TranslatorRegistry.GetResources(file);
                string text = resources?.GetString(key, culture);
                if (text != null)
                {
                    return text;
                }
            }

            return null;
        }
    }
}
