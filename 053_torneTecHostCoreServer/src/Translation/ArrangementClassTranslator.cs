using System.Collections.Generic;

using torneTec.HostCoreServer.Translation;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// <see cref="ITranslator"/> for <see cref="ArrangementClass"/>.
    /// </summary>
    [TranslatorPlugin(typeof(ArrangementClass), DefaultPlugin=true)]
    public class ArrangementClassTranslator : TranslatorPlugin
    {
        /// <summary>
        /// All arrangement names come from the SystemConfiguration resource file, whatever the
        /// entity or domain.
        /// </summary>
        static List<string> resourceFiles = new List<string>(new string[] { "SystemConfiguration" });

        /// <summary>
        /// Overridden method to check whether a property is supported (Name only).
        /// </summary>
        /// <param name="property">The value represents requested translatable property.</param>
        /// <returns>True if the Property is supported other wise false.</returns>
        public override bool IsPropertySupported(TranslatableProperty property)
        {
            if (property == TranslatableProperty.Name)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overrides the base class implementation.
        /// </summary>
        protected override IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return resourceFiles;
        }

        /// <summary>
        /// Overrides the base class implementation.
        /// </summary>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            Dictionary<object, string> keys = new Dictionary<object, string>(1);

            // The cast assumes the entity is an ArrangementClass and throws otherwise; the
            // resource key is the element type name, for example "ArrangementGroup".
            keys.Add(entity, ((ArrangementClass)entity).ElementType.ToString());

            return keys;
        }
    }
}
