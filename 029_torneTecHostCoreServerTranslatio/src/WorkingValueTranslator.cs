/*
 * Registers the default translator plugin for WorkingValue and WorkingReadOnlyValue and forwards
 * each operation to the generic UnifiedValueTranslator methods bound to IWorkingElement and
 * WorkingUnifier. Both value types are covered by one class through the two attributes.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.Translator;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Translator-Plugin for IWorkingValue
    /// </summary>
    [TranslatorPlugin(typeof(WorkingValue), DefaultPlugin = true)]
    [TranslatorPlugin(typeof(WorkingReadOnlyValue), DefaultPlugin = true)]
    public class WorkingValueTranslator : UnifiedValueTranslator
    {
        /// <inheritdoc/>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return base.GetEntityKeys<IWorkingElement, WorkingUnifier>(entity, property);
        }

        /// <inheritdoc/>
        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            return base.GetDefaultReturnValue<IWorkingElement, WorkingUnifier>(entity, property, value, domain, tc);
        }

        /// <summary>
        /// FormatReturnValue is not overridden here, so formatting is left to whatever the base
        /// class provides.
        /// </summary>
        protected override IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return base.ResolveResourceFilenames<IWorkingElement, WorkingUnifier>(entity, domain);
        }

        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            return base.Translate<IWorkingElement, WorkingUnifier>(entity, property, domain, tc, out translation);
        }
    }
}
