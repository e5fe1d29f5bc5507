/*
 * Extends the element translation to values by adding Unit, Value and Values as translatable
 * properties. GetEntityKeys maps a value's unit, current value or each known value to resource
 * keys such as Unit_<unit> or Value_<name>_<value>. GetDefaultReturnValue gives untranslated
 * fallbacks, formatting numbers with the context's culture and passing collections to a join with
 * "; ". Known values come from GetKnownCoreValues: both booleans, every member of an enum, or the
 * list of an ItemRange read by reflection in GetItemRange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using torneTec.HostCoreServer.DataModel;
using torneTec.HostCoreServer.LINQ;
using torneTec.HostCoreServer.ListOperations;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represents a <see cref="TranslatorPlugin"/> that translates values through an <see cref="IUnify{Element}"/> adapter.
    /// It is the base of the value plugins.
    /// </summary>
    public class UnifiedValueTranslator : UnifiedElementTranslator
    {
        #region TranslatorPlugin

        /// <summary>
        /// Indicates whether this plugin supports a given translatable property or not.
        /// -<see cref="TranslatorPlugin.IsPropertySupported(TranslatableProperty)"/>
        /// </summary>
        /// <param name="property">The property to check</param>
        /// <returns>True, if <paramref name="property"/> is supported; otherwise false.</returns>
        public override bool IsPropertySupported(TranslatableProperty property)
        {
            // Besides the element properties, Unit, Value and Values are accepted.
            if (property.Equals(TranslatableProperty.Name) ||
                property.Equals(TranslatableProperty.Unit) ||
                property.Equals(TranslatableProperty.Value) ||
                property.Equals(TranslatableProperty.Values) ||
                property.Equals(TranslatableProperty.Description))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same key scheme as the element translator for Name and Description, with value keys
        /// added; e.g. name Mode with value Fast maps Fast to Value_Mode_Fast.
        /// </summary>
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
                        // The unit itself is the dictionary key, so it must not be null.
                        returnValue.Add(adapter.GetUnit(element), key);
                    }
                    break;
                case TranslatableProperty.Value:
                    {
                        key = "Value_" + adapter.GetName(element) + "_" + adapter.GetValue(element);
                        // The source is the value's text while the key uses the value's own
                        // formatting, so both read the same for strings and enums.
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
                    // One entry per known value, keyed by the value object itself; a bool element
                    // named Lamp gives true to Value_Lamp_True and false to Value_Lamp_False, and
                    // a value with no known values gives an empty dictionary.
                    foreach (object value in GetKnownCoreValues(adapter.GetValue(element), adapter.GetRange(element)))
                    {
                        key = "Value_" + adapter.GetName(element) + "_" + value.ToString();
                        returnValue.Add(value, key);
                    }
                    break;
                default:
                    throw new PropertyNotSupportedException(property.ToString(), entity.ToString());
            }
            return returnValue;

        }

        /// <summary>
        /// Same domain retry as the element version; unlike there, the Name fallback also carries
        /// DefaultPrefix.
        /// </summary>
        protected override object GetDefaultReturnValue<Element, Unifier>(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
        {
            Element element = entity as Element;
            if (element == null)
            {
                throw new NotSupportedException("Entity '" + entity + "' is not supported by this TranslatorPlugin");
            }
            Unifier adapter = new Unifier();

            if (domain == null || domain == String.Empty)
            {
                string pluginDomain = GetDomainFromDataModel<Element, Unifier>(entity);
                if (pluginDomain != null)
                {
                    return tc.Translate(entity, property, pluginDomain);
                }
            }

            object returnValue = string.Empty;
            switch (property)
            {
                case TranslatableProperty.Name:
                    returnValue = DefaultPrefix + adapter.GetName(element);
                    break;
                case TranslatableProperty.Unit:
                    returnValue = adapter.GetUnit(element);
                    break;
                case TranslatableProperty.Value:
                    {
                        object currentValue = adapter.GetValue(element);
                        // Numbers and other IFormattable values use the culture of
                        // tc.LanguageCode, so 1.5 becomes 1,5 for de-DE.
                        if (currentValue is IFormattable)
                        {//for convert numbers, FormatProvider is considered
                            returnValue = ((IFormattable)currentValue).ToString(null, new CultureInfo(tc.LanguageCode));
                        }
                        else if (currentValue is IEnumerable && !(currentValue is string))
                        {
                            returnValue = ((IEnumerable)currentValue).Cast<object>().ToString<object>("; ");
                        }
                        else
                        {
                            returnValue = currentValue.ToString();
                        }
                    }
                    break;
                case TranslatableProperty.Description:
                    returnValue = DefaultPrefix + ("No description");
                    break;
                case TranslatableProperty.Values:
                    {
                        // Values formats the passed value the same way as Value, and a null value
                        // gives null instead of text.
                        IFormattable formattable = value as IFormattable;
                        if (formattable != null)
                        {
                            returnValue = formattable.ToString(null, new CultureInfo(tc.LanguageCode));
                        }
                        else if (value != null)
                        {
                            returnValue = value.ToString();
                        }
                        else
                        {
                            returnValue = null;
                        }
                    }
                    break;
                default:
                    throw new PropertyNotSupportedException(property.ToString(), entity.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// Helper method that determines a "well-known range" for specific types and ranges like <see cref="ItemRange{T}"/>. 
        /// </summary>
        /// <param name="value"> <see cref="IValue"/>.<see cref="IValue.Value"/></param>
        /// <param name="range">Instance of an <see cref="IRange"/> type.</param>
        /// <returns>A value range that can be used for mapping (e.g. <see cref="UnifiedValueTranslator.GetEntityKeys{Element, Unifier}(object, TranslatableProperty)"/>, default values etc.</returns>
        protected static object[] GetKnownCoreValues(object value, IRange range)
        {
            object[] returnValue;
            if (value.GetType() == typeof(Boolean))
            {
                returnValue = new object[] { true, false };
            }
            else if (value.GetType().IsEnum)
            {
                // Enum.GetNames lists names in the order of their underlying values, so the result
                // follows that order.
                string[] names = Enum.GetNames(value.GetType());
                returnValue = new object[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    returnValue[i] = Enum.Parse(value.GetType(), names[i]);
                }
            }
            else if (range != null && range.GetType().IsGenericType && range.GetType().GetGenericTypeDefinition() == typeof(ItemRange<>))
            {
                returnValue = GetItemRange(range);
            }
            else
            {
                returnValue = new object[] { };
            }
            return returnValue;
        }

        /// <summary>
        /// Helper method to convert the members of a <see cref="ItemRange{T}"/> into an array.
        /// </summary>
        /// <param name="range"></param>
        /// <returns>An array filled with items, where the type is equal to <see cref="ItemRange{T}.ValueType"/></returns>
        protected static object[] GetItemRange(IRange range)
        {
            // Reads the public property named List by reflection and copies its items in order; a
            // type without such a property gives an empty array.
            PropertyInfo[] properties = range.GetType().GetProperties();
            ArrayList returnValue = new ArrayList();
            foreach (PropertyInfo info in properties)
            {
                switch (info.Name)
                {
                    case "List":
                        IList list = (IList)info.GetValue(range, null);
                        foreach (object i in list)
                        {
                            returnValue.Add(i);
                        }
                        break;
                    default:
                        break;
                }
            }
            return returnValue.ToArray();
        }
        #endregion
    }
}
