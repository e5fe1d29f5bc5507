/*
 * Registers a translator for WorkingValue and WorkingReadOnlyValue in the ModuleConfiguration
 * domain by binding UnifiedValueTranslatorModuleConfig to IWorkingElement and WorkingUnifier.
 * Through it, that class's custom key bases, port name fallback and voltage range formatting apply
 * to working values.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.Translator;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Translator-Plugin for IWorkingValue with ModuleConfig Domain
    /// </summary>
    [TranslatorPlugin(typeof(WorkingValue), Domain = "ModuleConfiguration")]
    [TranslatorPlugin(typeof(WorkingReadOnlyValue), Domain = "ModuleConfiguration")]
    public class WorkingValueTranslatorModuleConfig : UnifiedValueTranslatorModuleConfig
    {
        /// <inheritdoc/>
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            return base.GetEntityKeys<IWorkingElement, WorkingUnifier>(entity, property);
        }

        /// <inheritdoc/>
        protected override object GetDefaultReturnValue(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            // Working values whose name starts with Port get their fallback names from the
            // module's ModulePorts entries through this call.
            return base.GetDefaultReturnValue<IWorkingElement, WorkingUnifier>(entity, property, value, domain, tc);
        }

        /// <inheritdoc/>
        protected override IList<string> ResolveResourceFilenames(object entity, string domain)
        {
            return base.ResolveResourceFilenames<IWorkingElement, WorkingUnifier>(entity, domain);
        }

        /// <inheritdoc/>
        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            // Translate is not overridden in this class, so the inherited entry point is used.
            return base.FormatReturnValue<IWorkingNode, IWorkingElement, WorkingUnifier>(translatedData, entity, property, domain, tc);
        }
    }
}
