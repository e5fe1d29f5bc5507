using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.Translation
{

    /// <summary>
    /// <see cref="ITreeItem"/> translator implementation.
    /// </summary>
    [TranslatorPlugin(typeof(ITreeItem), DefaultPlugin = true)]
    public class TreeItemTranslator : TranslatorPlugin
    {
        /// <summary>
        /// Overridden method to check whether a property is supported (Name and Comment).
        /// </summary>
        /// <param name="property">The value represents requested translatable property.</param>
        /// <returns>True if the Property is supported other wise false.</returns>
        public override bool IsPropertySupported(TranslatableProperty property)
        {
            if (property == TranslatableProperty.Name || property == TranslatableProperty.Comment)
                return true;
            return false;
        }

        /// <summary>
        /// Overrides base class implementation.
        /// </summary>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            // With no keys, resource lookup is skipped and the default value below is always used.
            return new Dictionary<object, string>(0);
        }

        /// <summary>
        /// Overrides base class implementation to translate into default language.
        /// </summary>
        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property,
            object value, string domain, ITranslationContext tc)
        {
            ITreeItem portItem = entity as ITreeItem;

            // Any entity that is not an ITreeItem gives null.
            if (portItem != null)
            {
                switch (property)
                {
                    case TranslatableProperty.Name:
                        // The item's own name is returned as is; the comment is always an empty
                        // string.
                        return portItem.Name;
                    case TranslatableProperty.Comment:
                        return string.Empty;
                    default:
                        return null;
                }
            }

            return null;
        }
    }


}
