/*
 * Builds resource-lookup keys and fallback results for translating configuration values, working
 * on any element type through a struct unifier that supplies name, parent, root, value, unit and
 * range lookups. GetEntityKeys turns a translatable property into a map from matched value to
 * resource key. For a fixed set of element names it first replaces the key base through
 * GetCustomKeyBase, which picks a more specific base from where the element sits in the tree (unit
 * or module, channel, connector, port) or from a configuration value on the root. When nothing is
 * found, GetDefaultReturnValue either retries with the data model's own domain or, for port
 * elements, reads the port name from the module's port list. FormatReturnValue fills range bounds
 * into one specific translated name.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.Translator;

namespace torneTec.HostCoreServer.Translation
{
    public class UnifiedValueTranslatorModuleConfig : UnifiedValueTranslator
    {
        /// <summary>
        /// Returns a map whose keys are the values a lookup is matched against and whose entries
        /// are resource keys; Name, Unit, Value and Description give one entry, EnumFormatters one
        /// per known value. Example: an element named HWVer under a root holding General\UnitType
        /// gives, for Name, the single entry HWVer -&gt; Name_UnitHWVer, and for Value 3 the entry
        /// "3" -&gt; Value_UnitHWVer_3.
        /// </summary>
        protected override Dictionary<object, string> GetEntityKeys<Element, Unifier>(object entity, TranslatableProperty property)
        {
            // A wrong entity type is rejected before any unifier call is made.
            Element element = entity as Element;
            if (element == null)
            {
                throw new NotSupportedException("Entity '" + entity + "' is not supported by this TranslatorPlugin");
            }

            Unifier unifier = new Unifier();
            string keyBase = unifier.GetName(element);

            // Only names listed in RequiresCustomKey get a replaced base; all other elements keep
            // their plain name as base.
            if (RequiresCustomKey<Element, Unifier>(element))
            {
                keyBase = GetCustomKeyBase<Element, Unifier>(element);
            }

            string key = string.Empty;

            // A formatter can have multiple keys. They are used in order first to last, the first found is used for translation
            // key -> enums (a result is only a valid result if the value is also mentioned in the ranges (known value))
            Dictionary<object, string> keysWithEnums = new Dictionary<object, string>();

            switch (property)
            {
                case TranslatableProperty.Name:
                    key = "Name_" + keyBase;
                    keysWithEnums.Add(unifier.GetName(element), key);
                    break;
                case TranslatableProperty.Unit:
                    // Unit keys ignore the key base, so every element with the same unit text
                    // shares one key.
                    key = "Unit_" + unifier.GetUnit(element);
                    keysWithEnums.Add(unifier.GetUnit(element), key);
                    break;
                case TranslatableProperty.Value:
                    key = "Value_" + keyBase + "_" + unifier.GetValue(element).ToString();
                    // The map key is the value's string form here, while the EnumFormatters case
                    // below keys by the raw value object.
                    keysWithEnums.Add(unifier.GetValue(element).ToString(), key);
                    break;
                case TranslatableProperty.Description:
                    key = "Description_" + keyBase;
                    // Description maps the key to itself, as there is no element value to match it
                    // against.
                    keysWithEnums.Add(key, key);
                    break;
                case TranslatableProperty.EnumFormatters:
                    // Known values must be distinct, since Dictionary.Add throws on a repeated
                    // key.
                    foreach (object val in GetKnownCoreValues(unifier.GetValue(element), unifier.GetRange(element)))
                    {
                        // Enum formatter keys use the same key base as value keys,
                        // so renamed elements look up values under their custom key base.
                        key = "Value_" + keyBase + "_" + val.ToString();
                        keysWithEnums.Add(val, key);
                    }
                    break;
                default:
                    throw new PropertyNotSupportedException(property.ToString(), entity.ToString());
            }
            return keysWithEnums;
        }

        /// <inheritdoc/>
        protected override object GetDefaultReturnValue<Element, Unifier>(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {


            // no domain -> translate with the domain given by the data model
            if (domain == null || domain == string.Empty)
            {
                // An empty or null domain defers to the domain stored in the data model and
                // restarts translation through the context; if the model gives none, the port and
                // base fallbacks below run instead.
                string returnedDomain = GetDomainFromDataModel<Element, Unifier>(entity);
                if (returnedDomain != null)
                {
                    return tc.Translate(entity, property, returnedDomain);
                }
            }

            Element element = entity as Element;
            if (element == null)
            {
                throw new NotSupportedException("Entity '" + entity + "' is not supported by this TranslatorPlugin");
            }

            Unifier unifier = new Unifier();

            // Returning port names if nothing has been found
            if (unifier.GetName(element).StartsWith("Port"))
            {
                switch (property)
                {
                    case TranslatableProperty.Name:
                        try
                        {
                            string portIndex = unifier.GetName(element);
                            // Goes two levels up from the port element and reads ModulePorts\<port
                            // name>\Name there; e.g. a port named Port2 reads
                            // ModulePorts\Port2\Name and returns that value's text. Any failure on
                            // this path, such as a missing level or value, falls back to the base
                            // result.
                            Element modulePortsElement = unifier.GetParent(unifier.GetParent(element));
                            string path = "ModulePorts\\" + portIndex + "\\Name";
                            Element wvElement = (Element)unifier.GetValue(modulePortsElement, path);
                            return unifier.GetValue(wvElement).ToString();
                        }
                        catch (Exception)
                        {
                            return base.GetDefaultReturnValue<Element, Unifier>(entity, property, value, domain, tc);
                        }
                    case TranslatableProperty.Description:
                        // Port descriptions return this fixed key text rather than looking
                        // anything up.
                        return "Description_SignalMonitoring";
                    default:
                        return base.GetDefaultReturnValue<Element, Unifier>(entity, property, value, domain, tc);
                }
            }
            else
            {
                return base.GetDefaultReturnValue<Element, Unifier>(entity, property, value, domain, tc);
            }


        }

        protected override object FormatReturnValue<Node, Element, Unifier>(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            if (property == TranslatableProperty.Name)
            {
                // The direct cast throws if the entity is not an Element; only Name results for
                // one named output on one specific root are rewritten, everything else goes to the
                // base.
                Element element = (Element)entity;
                Unifier unifier = new Unifier();
                if (unifier.GetName(element) == "Output Voltage")
                {
                    Element rootElement = unifier.GetRoot(element);
                    if (unifier.GetName(rootElement) == "SC-SENS 4/1")
                    {
                        // Replaces the Umin and Umax placeholders with the range bounds; e.g. a
                        // range of 0 to 10 turns "Umin..Umax" into "0..10". The translated data
                        // must be a string and the range must implement IMinMaxRange, or the casts
                        // throw.
                        string value = (string)translatedData;
                        IMinMaxRange range = (IMinMaxRange)unifier.GetRange(element);
                        return value.Replace("Umin", range.MinValue.ToString()).Replace("Umax", range.MaxValue.ToString());
                    }

                }
            }
            return base.FormatReturnValue<Node, Element, Unifier>(translatedData, entity, property, domain, tc);
        }

        /// <summary>
        /// Lists the names whose key base is replaced; any name added here also needs a branch in
        /// GetCustomKeyBase, or it keeps its plain name as base.
        /// </summary>
        private bool RequiresCustomKey<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();
            if ((unifier.GetName(element) == "Name") ||
                (unifier.GetName(element) == "Description") ||
                (unifier.GetName(element) == "HWVer") ||
                (unifier.GetName(element) == "SWVer") ||
                (unifier.GetName(element) == "BfwVer") ||
                (unifier.GetName(element) == "IoPlHwVer") ||
                (unifier.GetName(element) == "Actual temperature") ||
                (unifier.GetName(element).StartsWith("Port")) ||
                (unifier.GetName(element).StartsWith("Input Voltage Range")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the key base by name; the branches test the same names as RequiresCustomKey,
        /// exact names before the Port and Input Voltage Range prefixes.
        /// </summary>
        private string GetCustomKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();

            string name = unifier.GetName(element);
            string keyBase = unifier.GetName(element);

            if (name == "Name")
            {
                keyBase = GetCustomNameKeyBase<Element, Unifier>(element);
            }
            else if (name == "Description")
            {
                keyBase = GetCustomDescriptionKeyBase<Element, Unifier>(element);
            }
            else if (name == "HWVer")
            {
                keyBase = GetCustomHWVerKeyBase<Element, Unifier>(element);
            }
            else if (name == "SWVer")
            {
                keyBase = GetCustomSWVerKeyBase<Element, Unifier>(element);
            }
            else if (name == "BfwVer")
            {
                keyBase = GetCustomBfwVerKeyBase<Element, Unifier>(element);
            }
            else if (name == "IoPlHwVer")
            {
                keyBase = GetCustomIOPLHWVerKeyBase<Element, Unifier>(element);
            }
            else if (name == "Actual temperature")
            {
                keyBase = GetCustomActualTemperatureKeyBase<Element, Unifier>(element);
            }
            else if (name.StartsWith("Port"))
            {
                keyBase = "SignalMonitoring";
                // All port elements share the SignalMonitoring base; a suffix is added only when
                // the element is a working value whose root has one specific name.
                if ((element as IWorkingValue) is IWorkingValue wv)
                {
                    if (wv.Root.Name == "SC-UHEGO 2/1")
                    {
                        keyBase += "_DS1639";
                    }
                }
            }
            else if (name.StartsWith("Input Voltage Range"))
            {
                keyBase = GetCustomInputVoltageRangeKeyBase<Element, Unifier>(element);
            }
            return keyBase;
        }

        private string GetCustomNameKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();

            string name = unifier.GetName(element);

            // Order decides overlapping cases: an element whose parent holds RoutingID is a stack
            // name even when its root is a unit, and anything matching none of the tests is taken
            // as a module name.
            if (IsStackName<Element, Unifier>(element))
            {
                name = "StackName";
            }
            else if (IsUnit<Element, Unifier>(element))
            {
                name = "UnitName";
            }
            else if (IsChannelName<Element, Unifier>(element))
            {
                name = "ChannelName";
            }
            else
            {
                name = "ModuleName";
            }
            return name;
        }

        private string GetCustomDescriptionKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {

            Unifier unifier = new Unifier();
            string name = unifier.GetName(element);
            // Tests the grandparent's name prefix; if it starts with neither Channel nor Connector
            // the base stays Description, giving the key Description_Description.
            if (unifier.GetName(unifier.GetParent(unifier.GetParent(element))).StartsWith("Channel"))
            {
                name = "ChannelDescription";
            }
            else if (unifier.GetName(unifier.GetParent(unifier.GetParent(element))).StartsWith("Connector"))
            {
                name = "ConnectorPortDescription";
            }

            return name;
        }

        private string GetCustomHWVerKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            string name = "";
            Unifier unifier = new Unifier();
            // Module is the fallback whenever the root holds no General\UnitType value.
            if (IsUnit<Element, Unifier>(element))
            {
                name = "UnitHWVer";
            }
            else
            {
                name = "ModuleHWVer";
            }
            return name;
        }

        private string GetCustomSWVerKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            string name = "";
            Unifier unifier = new Unifier();
            if (IsUnit<Element, Unifier>(element))
            {
                name = "UnitSWVer";
            }
            else
            {
                name = "ModuleSWVer";
            }
            return name;
        }

        private string GetCustomBfwVerKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();
            string name = unifier.GetName(element);

            // Unlike HWVer and SWVer, a non-unit keeps its own name as base, so a module's Name
            // key is Name_BfwVer.
            if (IsUnit<Element, Unifier>(element))
            {
                name = "UnitBfwVer";
            }
            return name;
        }

        private string GetCustomIOPLHWVerKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {

            Unifier unifier = new Unifier();
            string name = unifier.GetName(element);
            // As with BfwVer, only units get a special base here.
            if (IsUnit<Element, Unifier>(element))
            {
                name = "UnitIoPlHwVer";
            }
            return name;
        }

        private string GetCustomActualTemperatureKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {

            Unifier unifier = new Unifier();
            string name = unifier.GetName(element);
            // Only parents named exactly Channel 1 or Channel 2 are mapped; any other parent
            // leaves the plain name.
            if (unifier.GetName(unifier.GetParent(element)) == "Channel 1")
            {
                name = "ActualTemp_Channel1";
            }
            else if (unifier.GetName(unifier.GetParent(element)) == "Channel 2")
            {
                name = "ActualTemp_Channel2";
            }
            return name;
        }

        private string GetCustomInputVoltageRangeKeyBase<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {

            Unifier unifier = new Unifier();
            string name = unifier.GetName(element);
            Element rootElement = unifier.GetRoot(element);
            string path = "Configuration\\Input Voltage";
            Element inputVoltageElement;
            // The setting is read from the root's Configuration\Input Voltage; when it is missing
            // the bipolar base is used, and a value other than unipolar or bipolar keeps the
            // element's own name.
            if (!unifier.TryGetValue(rootElement, path, out inputVoltageElement))
            {
                name = "InputVoltageRangeBiPol";
            }
            else if (unifier.GetValue(inputVoltageElement).ToString() == "unipolar")
            {
                name = "InputVoltageRangeUniPol";

            }
            else if (unifier.GetValue(inputVoltageElement).ToString() == "bipolar")
            {
                name = "InputVoltageRangeBiPol";
            }
            return name;
        }

        private bool IsChannelName<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();
            // True only for an element under GlobalConfiguration, under Configuration, under an
            // element whose name contains Channel, checked three levels upward from the element.
            if (unifier.GetName(unifier.GetParent(element)) == "GlobalConfiguration" &&
                unifier.GetName(unifier.GetParent(unifier.GetParent(element))) == "Configuration" &&
                unifier.GetName(unifier.GetParent(unifier.GetParent(unifier.GetParent(element)))).Contains("Channel"))
            {
                return true;
            }
            return false;
        }


        private bool IsUnit<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();
            Element rootElement = unifier.GetRoot(element);
            string path = "General\\UnitType";
            Element unitElement;
            // A root counts as a unit just when it holds a General\UnitType value; the value
            // itself is not read.
            if (unifier.TryGetValue(rootElement, path, out unitElement))
            {
                return true;
            }
            return false;
        }

        private bool IsStackName<Element, Unifier>(Element element)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Unifier unifier = new Unifier();
            Element parentElement = unifier.GetParent(element);
            string path = "RoutingID";
            Element stackNameElement;
            // The element counts as a stack name when its parent holds a RoutingID value.
            if (unifier.TryGetValue(parentElement, path, out stackNameElement))
            {
                return true;
            }
            return false;
        }
    }
}
