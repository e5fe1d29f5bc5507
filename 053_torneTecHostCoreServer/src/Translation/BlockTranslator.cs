using System.Collections.Generic;
using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.Translation
{

    /// <summary>
    /// <see cref="ISubBlock"/>translator implementation.
    /// </summary>
    [TranslatorPlugin(typeof(ISubBlock), DefaultPlugin = true)]
    public class BlockTranslator : TranslatorPlugin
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
            // With no keys there is nothing to look up in resources, so the result comes from
            // GetDefaultReturnValue.
            return new Dictionary<object, string>(0);
        }

        /// <summary>
        /// Overrides base class implementation to translate into default language.
        /// </summary>
        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property,
            object value, string domain, ITranslationContext tc)
        {
            ISubBlock block = entity as ISubBlock;

            // Any entity that is not an ISubBlock gives null.
            if (block != null)
            {
                switch (property)
                {
                    case TranslatableProperty.Name:
                        // The block name is returned untranslated, and the comment is always
                        // empty.
                        return block.Name;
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
