/*
 * Binds the value translation of UnifiedValueTranslator to the consistent data model. Each
 * override forwards to the generic base method with IConsistentElement as element type and
 * ConsistentUnifier as adapter. The two attributes make it the default plugin for both
 * ConsistentValue and ReadOnlyValue. FormatReturnValue is not overridden, so the <[['path',
 * Property]]> placeholder expansion of UnifiedElementTranslator does not run for these values,
 * unlike for consistent elements.
 */
using torneTec.HostCoreServer.DataModel;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represent a <see cref="TranslatorPlugin"/> that translates <see cref="IConsistentValue"/>s. It is the default value plugin used to translate consistent values: <see cref="UnifiedValueTranslator"/>.
    /// </summary>
    [TranslatorPluginAttribute(typeof(ConsistentValue), DefaultPlugin = true)]
    [TranslatorPluginAttribute(typeof(ReadOnlyValue), DefaultPlugin = true)]
    public class ConsistentValueTranslator : UnifiedValueTranslator
    {
        #region TranslatorPlugin       

        /// <summary>
        /// Keys come from UnifiedValueTranslator, which besides Name and Description also handles
        /// Unit, Value and Values.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return GetEntityKeys<IConsistentElement, ConsistentUnifier>(entity, property);
        }

        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            return base.GetDefaultReturnValue<IConsistentElement, ConsistentUnifier>(entity, property, value, domain, tc);
        }

        protected override System.Collections.Generic.IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return base.ResolveResourceFilenames<IConsistentElement, ConsistentUnifier>(entity, domain);
        }

        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            return base.Translate<IConsistentElement, ConsistentUnifier>(entity, property, domain, tc, out translation);
        }
        #endregion
    }
}
