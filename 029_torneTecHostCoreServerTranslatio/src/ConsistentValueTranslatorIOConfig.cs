/*
 * Applies the IOConfiguration rules of UnifiedValueTranslatorIOConfig to consistent and read-only
 * values; the attributes register it for that domain only. Each override forwards to the generic
 * base method with IConsistentElement as element type and ConsistentUnifier as adapter. Through
 * that base, Value keys can take their prefix from a ResourceValueKey_Replace tag, Direction
 * values under InnerPorts swap In and Out, FunctionBlockName values fill the {i} placeholder, and
 * other texts go through placeholder expansion.
 */
using torneTec.HostCoreServer.DataModel;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represents a <see cref="TranslatorPlugin"/> that translates values like <see cref="IConsistentValue"/> or <see cref="IReadOnlyValue"/> which are used in IOConfiguration.
    /// </summary>
    [TranslatorPluginAttribute(typeof(ConsistentValue), Domain = "IOConfiguration")]
    [TranslatorPluginAttribute(typeof(ReadOnlyValue), Domain = "IOConfiguration")]
    public class ConsistentValueTranslatorIOConfig : UnifiedValueTranslatorIOConfig
    {
        #region TranslatorPlugin
        protected override System.Collections.Generic.Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return base.GetEntityKeys<IConsistentElement, ConsistentUnifier>(entity, property);
        }  

        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            // IConsistentNode is needed so the base can resolve placeholder paths starting at the
            // root or at a node entity.
            return base.FormatReturnValue<IConsistentNode, IConsistentElement, ConsistentUnifier>(translatedData, entity, property, domain, tc);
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
            // The IOConfig base inspects the type of the element's value before translating, so
            // the entity's value must be non-null here.
            return base.Translate<IConsistentElement, ConsistentUnifier>(entity, property, domain, tc, out translation);
        }
        #endregion
    }
}
