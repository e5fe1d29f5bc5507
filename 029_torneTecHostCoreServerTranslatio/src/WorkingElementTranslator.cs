/*
 * Registers the default translator plugin for WorkingElement and binds each generic operation of
 * UnifiedElementTranslator to IWorkingElement and WorkingUnifier, so key building, resource file
 * lookup, formatting, fallback values and translation all run through the base class with the
 * working data model. Each override only forwards its arguments unchanged.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.Translator;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Translator-Plugin for IWorkingElement
    /// </summary>
    [TranslatorPlugin(typeof(WorkingElement), DefaultPlugin = true)]
    public class WorkingElementTranslator : UnifiedElementTranslator
    {
        /// <inheritdoc/>
        protected override IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            // Resource file names for an entity and domain are resolved by the base class under
            // the same type binding.
            return base.ResolveResourceFilenames<IWorkingElement, WorkingUnifier>(entity, domain);
        }

        /// <inheritdoc/>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return base.GetEntityKeys<IWorkingElement, WorkingUnifier>(entity, property);
        }

        /// <inheritdoc/>
        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            // Formatting also passes IWorkingNode as the extra node type parameter the base method
            // takes.
            return base.FormatReturnValue<IWorkingNode, IWorkingElement, WorkingUnifier>(translatedData, entity, property, domain, tc);
        }

        /// <inheritdoc/>
        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            return base.GetDefaultReturnValue<IWorkingElement, WorkingUnifier>(entity, property, value, domain, tc);
        }

        /// <inheritdoc/>
        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            // The base result is returned as is, with the translation handed back through the out
            // parameter.
            return base.Translate<IWorkingElement, WorkingUnifier>(entity, property, domain, tc, out translation);
        }
    }
}
