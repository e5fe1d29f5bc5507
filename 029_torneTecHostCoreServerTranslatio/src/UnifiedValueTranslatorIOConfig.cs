/*
 * Adjusts value translation for the IOConfiguration domain. GetEntityKeys lets an element's Tags
 * entry ResourceValueKey_Replace supply the key prefix for Value and Values, gives
 * FunctionBlockName a single key whatever its value, and swaps In and Out for a Direction whose
 * great-grandparent is named InnerPorts. FormatReturnValue fills the {i} placeholder of a
 * FunctionBlockName translation from its '#'-separated value and leaves other texts to the base
 * placeholder expansion. Translate reports success for array values.
 */
using System;
using System.Collections.Generic;

using torneTec.HostCoreServer.DataModel;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represents a class that is a translation plugin specific for IOConfiguration; it inherits from <see cref="UnifiedValueTranslator"/>
    /// </summary>
    public class UnifiedValueTranslatorIOConfig : UnifiedValueTranslator
    {
        #region UnifiedValueTranslatorIOConfig helper methods

        protected override Dictionary<object, string> GetEntityKeys<Element, Unifier>(object entity, TranslatableProperty property)
        {
            Element element = entity as Element;

            if (element == null)
            {
                throw new NotSupportedException("Entity '" + entity + "' is not supported by this TranslatorPlugin");
            }

            Unifier adapter = new Unifier();
            Dictionary<object, string> returnValue = new Dictionary<object, string>();
            string key = string.Empty;
            // Tags come from the consistent view of the element and may be null, which each use
            // below checks.
            IDictionary<string, object> innerTags = adapter.GetConsistent(element).Tags;

            switch (property)
            {
                case TranslatableProperty.Name:
                    {
                        key = "Name_" + adapter.GetName(element);
                        returnValue.Add(adapter.GetName(element), key);
                    }
                    break;
                case TranslatableProperty.Unit:
                    {
                        key = "Unit_" + adapter.GetUnit(element);
                        returnValue.Add(adapter.GetUnit(element), key);
                    }
                    break;
                case TranslatableProperty.Value:
                    {
                        // The tag replaces the whole Value_<name> prefix; e.g. tag Port with value
                        // 3 gives key Port_3.
                        if (innerTags != null && innerTags.ContainsKey("ResourceValueKey_Replace"))
                        {
                            key = (string)innerTags["ResourceValueKey_Replace"] + "_" + adapter.GetValue(element);
                        }
                        else if (adapter.GetName(element) == "FunctionBlockName")
                        {
                            // Every function block name shares one key, since FormatReturnValue
                            // puts the actual name in through {i}.
                            key = "Value_" + adapter.GetName(element);
                        }
                        else if (adapter.GetName(element) == "Direction")
                        {
                            // Looks three parents up; e.g. a Direction with value In whose
                            // great-grandparent is InnerPorts uses key Value_Direction_Out, and
                            // Out uses Value_Direction_In.
                            if (adapter.GetName(adapter.GetParent(adapter.GetParent(adapter.GetParent(element)))) == "InnerPorts")
                            {
                                if (adapter.GetValue(element).ToString() == "In")
                                {
                                    key = "Value_" + adapter.GetName(element) + "_" + "Out";
                                }
                                else if (adapter.GetValue(element).ToString() == "Out")
                                {
                                    key = "Value_" + adapter.GetName(element) + "_" + "In";
                                }
                                else
                                {
                                    // Any other direction keeps its own value in the key.
                                    key = "Value_" + adapter.GetName(element) + "_" + adapter.GetValue(element);
                                }
                            }
                            else
                            {
                                key = "Value_" + adapter.GetName(element) + "_" + adapter.GetValue(element);
                            }
                        }
                        else
                        {
                            key = "Value_" + adapter.GetName(element) + "_" + adapter.GetValue(element);
                        }
                        // The source stays the current value's text even when the key was swapped
                        // or replaced.
                        returnValue.Add(adapter.GetValue(element).ToString(), key);
                    }
                    break;
                case TranslatableProperty.Description:
                    {
                        key = "Description_" + adapter.GetName(element);
                        returnValue.Add(key, key);///! only case key should provide a description
                    }
                    break;
                case TranslatableProperty.Values:
                    {
                        object[] valueList = UnifiedValueTranslator.GetKnownCoreValues(adapter.GetValue(element), adapter.GetRange(element));

                        // The tag rule applies to each known value too; e.g. a bool value with tag
                        // Mode gives Mode_True and Mode_False.
                        if (innerTags != null && innerTags.ContainsKey("ResourceValueKey_Replace"))
                        {
                            string resKeyVal = (string)innerTags["ResourceValueKey_Replace"] + "_";
                            foreach (object value in valueList)
                            {
                                key = resKeyVal + value.ToString();
                                returnValue.Add(value, key);
                            }
                        }
                        else
                        {
                            foreach (object value in valueList)
                            {
                                key = "Value_" + adapter.GetName(element) + "_" + value.ToString();
                                returnValue.Add(value, key);
                            }
                        }
                    }
                    break;
                default:
                    throw new PropertyNotSupportedException(property.ToString(), entity.ToString());
            }
            return returnValue;
        }

        protected override object FormatReturnValue<Node, Element, Unifier>(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            string s = (string)translatedData;
            Element element = entity as Element;
            Unifier adapter = new Unifier();
            // Only the Value of a FunctionBlockName element is handled here; every other case goes
            // to the base placeholder expansion.
            if (property == TranslatableProperty.Value && adapter.GetName(element) == "FunctionBlockName")
            {
                string name = (string)adapter.GetValue(element);
                // Example: value Block#2 with text "{i}" gives "Block 2", and with text "FB {i}"
                // gives "FB 2"; a value without exactly one '#' and text "{i}" gives the whole
                // value.
                string[] names = name.Split('#');

                //Sonderfall von NoFB
                if (s == "{i}")
                {
                    if (names.Length == 2)
                    {
                        s = names[0] + " " + names[1];
                    }
                    else
                    {
                        s = name;
                    }
                    return s;
                }

                // Only the part after the last '#' replaces {i}, so a value without '#' is used as
                // it is.
                return s.Replace("{i}", names[names.Length - 1]);
            }

            return base.FormatReturnValue<Node, Element, Unifier>(translatedData, entity, property, domain, tc);
        }

        public override bool Translate<Element, Unifier>(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
        {
            Element element = entity as Element;
            Unifier adapter = new Unifier();
            object value = adapter.GetValue(element);

            // For array values the result of the base translation is not passed on: true is
            // returned, with translation holding whatever the base set.
            if (property == TranslatableProperty.Value && value.GetType().IsArray)
            {
                base.Translate(entity, property, domain, tc, out translation);
                return true;
            }
            else
            {
                return base.Translate(entity, property, domain, tc, out translation);
            }
        }

        #endregion
    }
}
