/*
 * Registers a translator for WorkingValue and WorkingReadOnlyValue in the IOConfiguration domain,
 * built on UnifiedValueTranslatorIOConfig. Every override forwards to that class's generic method
 * bound to IWorkingElement, WorkingUnifier and, for formatting, IWorkingNode, so any key and
 * fallback rules specific to IO configuration live in the base class rather than here.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.Translator;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Translator-Plugin for IWorkingValue with domain IO config
    /// </summary>
    [TranslatorPlugin(typeof(WorkingValue), Domain = "IOConfiguration")]
    [TranslatorPlugin(typeof(WorkingReadOnlyValue), Domain = "IOConfiguration")]
    public class WorkingValueTranslatorIOConfig : UnifiedValueTranslatorIOConfig
    {
        /// <inheritdoc/>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return base.GetEntityKeys<IWorkingElement, WorkingUnifier>(entity, property);
        }

        /// <inheritdoc/>
        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            // IWorkingNode fills the node type parameter that the base formatting method takes.
            return base.FormatReturnValue<IWorkingNode, IWorkingElement, WorkingUnifier>(translatedData, entity, property, domain, tc);
        }

        /// <inheritdoc/>
        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            // Fallback values when no resource entry matches come from the base class with the
            // same binding.
            return base.GetDefaultReturnValue<IWorkingElement, WorkingUnifier>(entity, property, value, domain, tc);
        }

        /// <inheritdoc/>
        protected override IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return base.ResolveResourceFilenames<IWorkingElement, WorkingUnifier>(entity, domain);
        }

        /// <inheritdoc/>
        public override bool Translate(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            return base.Translate<IWorkingElement, WorkingUnifier>(entity, property, domain, tc, out translation);
        }
    }
}
