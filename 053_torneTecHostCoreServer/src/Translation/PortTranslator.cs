using System.Collections.Generic;


using torneTec.HostCoreServer.SystemConfiguration;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// <see cref="IPort"/>translator implementation.
    /// </summary>
    [TranslatorPlugin(typeof(IPort), DefaultPlugin = true)]
    public class PortTranslator : TranslatorPlugin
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
        /// <see cref="ITranslator.Translate"/> implementation.
        /// </summary>
        public override bool Translate(object entity, TranslatableProperty property,
            string domain, ITranslationContext tc, out object translation)
        {
            // Translate is overridden directly, so ports never go through the key and resource
            // path; GetEntityKeys is not used for them.
            IPort port = entity as IPort;
            translation = null;
            // For an entity that is not a port, or an unsupported property, the result is false
            // with translation null.
            if (port != null)
            {
                switch (property)
                {
                    case TranslatableProperty.Name:
                        // The port name is returned untranslated, and the comment is always empty.
                        translation = port.Name;
                        return true;
                    case TranslatableProperty.Comment:
                        translation = string.Empty;
                        return true;
                    default:
                        return false;
                }
            } 
            return false;
        }


        /// <summary>
        /// Overrides the base class implementation. 
        /// </summary>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return null;
        }

    }



}
