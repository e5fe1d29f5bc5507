/*
 * Applies the ModuleConfiguration value rules of UnifiedValueTranslatorModuleConfig to consistent
 * and read-only values; the attributes register it for that domain only. Each override forwards to
 * the generic base method with IConsistentElement as element type and ConsistentUnifier as
 * adapter, and FormatReturnValue also passes IConsistentNode as node type.
 */
using torneTec.HostCoreServer.DataModel;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represents a <see cref="TranslatorPlugin"/> that translates values like <see cref="IConsistentValue"/> or <see cref="IReadOnlyValue"/> which are used in ModuleConfiguration.
    /// </summary>
    [TranslatorPluginAttribute(typeof(ConsistentValue), Domain = "ModuleConfiguration")]
    [TranslatorPluginAttribute(typeof(ReadOnlyValue), Domain = "ModuleConfiguration")]
    public class ConsistentValueTranslatorModuleConfig : UnifiedValueTranslatorModuleConfig
    {
        #region TranslatorPlugin
        protected override System.Collections.Generic.Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return base.GetEntityKeys<IConsistentElement, ConsistentUnifier>(entity, property);
        }

        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            return base.GetDefaultReturnValue<IConsistentElement, ConsistentUnifier>(entity, property, value, domain, tc);
        }

        protected override System.Collections.Generic.IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return base.ResolveResourceFilenames<IConsistentElement, ConsistentUnifier>(entity, domain);
        }

        /// <summary>
        /// Translate is not overridden here, unlike in the default and IOConfiguration value
        /// plugins, so the inherited non-generic Translate handles ModuleConfiguration lookups.
        /// </summary>
        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            return base.FormatReturnValue<IConsistentNode, IConsistentElement, ConsistentUnifier>(translatedData, entity, property, domain, tc);
        }
        #endregion
    }
}
