/*
 * Binds the generic element translation of UnifiedElementTranslator to the consistent data model.
 * Each override forwards to the matching generic base method with IConsistentElement as element
 * type and ConsistentUnifier as adapter, and FormatReturnValue also passes IConsistentNode as node
 * type. The attribute registers the class as the default plugin for ConsistentElement, so Name and
 * Description of such elements are resolved here unless a more specific plugin applies.
 */
using System.Collections.Generic;

using torneTec.HostCoreServer.DataModel;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represent a <see cref="TranslatorPlugin"/> that translates <see cref="IConsistentElement"/>s. It is the default plugin 
    /// to translate consistent entities.
    /// </summary>
    [TranslatorPluginAttribute(typeof(ConsistentElement), DefaultPlugin=true)]
    public class ConsistentElementTranslator : UnifiedElementTranslator
    {
        #region WorkingElementTranslator
        protected override IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return ResolveResourceFilenames <IConsistentElement, DataModel.ConsistentUnifier>(entity, domain);
        }

        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return GetEntityKeys<IConsistentElement, DataModel.ConsistentUnifier>(entity, property);
        }

        /// <summary>
        /// IConsistentNode is the type the base casts to when a placeholder path starts at the root
        /// or at a node entity, so both must be consistent-model types.
        /// </summary>
        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            return FormatReturnValue<IConsistentNode, IConsistentElement, DataModel.ConsistentUnifier>(translatedData, entity, property, domain, tc);
        }

        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            return GetDefaultReturnValue<IConsistentElement, DataModel.ConsistentUnifier>(entity, property, value, domain, tc);
        }

        /// <summary>
        /// With an empty domain the base first tries the TranslationDomain stored under the
        /// element's root and only then falls back to TranslatorPlugin.Translate.
        /// </summary>
        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            return Translate<IConsistentElement, DataModel.ConsistentUnifier>(entity, property, domain, tc, out translation);
        }
        #endregion
    }
}
