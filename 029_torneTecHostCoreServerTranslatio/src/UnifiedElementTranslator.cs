/*
 * Supplies the generic translation steps shared by element and value plugins, each parameterized
 * by an element type and a struct adapter implementing IUnify, created fresh per call to read
 * names, values, parents and the root. Subclasses override the non-generic TranslatorPlugin hooks
 * and forward to these methods. Resource files and a fallback domain are read from
 * MetaInformation\Translator under the element's root; keys are Name_ or Description_ plus the
 * element name; translated text has <[['path', Property]]> placeholders replaced by translations
 * of other elements; and with no domain given, the data model's TranslationDomain is used.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using torneTec.HostCoreServer.DataModel;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represents a <see cref="TranslatorPlugin"/> that translates elements through an <see cref="IUnify{Element}"/> adapter.
    /// It is the base of the element and value plugins.
    /// </summary>
    public class UnifiedElementTranslator : TranslatorPlugin
    {
        private const string debugPrefix = "[!] ";
        private static string defaultPrefix = string.Empty;

        /// <summary>
        /// Put in front of the fallback Name and Description texts built by GetDefaultReturnValue
        /// here and in UnifiedValueTranslator.
        /// </summary>
        protected static string DefaultPrefix
        {
            get { return defaultPrefix; }
        }


        /// <summary>
        /// Class constructor. Initializes the default prefix.
        /// </summary>
        static UnifiedElementTranslator()
        {
            defaultPrefix = string.Empty;
            string ignoreMe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $".{Path.DirectorySeparatorChar}No.!");
            if (File.Exists(ignoreMe))
            {
                defaultPrefix = string.Empty;
            }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public UnifiedElementTranslator()
        {

        }

        #region TranslatorPlugin methods
        protected override Dictionary<object, string> GetEntityKeys(object entity, TranslatableProperty property)
        {
            // Subclasses must override this and forward to the generic overload with their element
            // and adapter types; the base has neither, so calling it throws.
            throw new Exception("This method has to be implementd by subclasses!");
        }
        #endregion

        #region TranslatorPlugin

        /// <summary>
        /// Indicates whether this plugin supports a given translatable property or not.
        /// -<see cref="TranslatorPlugin.IsPropertySupported(TranslatableProperty)"/>
        /// </summary>
        /// <param name="property">The property to check</param>
        /// <returns>True, if <paramref name="property"/> is supported; otherwise false.</returns>
        public override bool IsPropertySupported(TranslatableProperty property)
        {
            // Only Name and Description are supported here; UnifiedValueTranslator adds the value
            // properties.
            if (property.Equals(TranslatableProperty.Name) ||
                property.Equals(TranslatableProperty.Description))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the resource files listed under the root's
        /// MetaInformation\Translator\ResourceFiles, or, when none are listed, the model's
        /// translation domain and then the caller's domain.
        /// </summary>
        protected virtual IList<string> ResolveResourceFilenames<Element, Unifier>(object entity, string domain)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            // An entity of another type is rejected with NotSupportedException rather than
            // skipped.
            Element element = entity as Element;
            if (element == null)
            {
                throw new NotSupportedException(string.Format("Entity '{0}' is not supported by this {1}", entity, GetType().Name));
            }
            Unifier adapter = new Unifier();
            IList<string> returnValue = new List<string>();
            Element root = adapter.GetRoot(element);

            Element translatorInfo, translationDomain;
            translatorInfo = translationDomain = default(Element);
            if (adapter.TryGetElement(root, "MetaInformation\\Translator\\ResourceFiles", ref translatorInfo))
            {
                INamedElementCollection<Element> elements = adapter.GetCollection(translatorInfo);
                // Children are ordered by name with the default string comparer, not numerically,
                // so ResourceFile10 comes before ResourceFile2; two children with the same name
                // make Add throw.
                SortedList<string, string> sortedList = new SortedList<string, string>();
                foreach (Element file in elements)
                {
                    string elementname = adapter.GetName(file);
                    // Children whose name does not start with ResourceFile are ignored.
                    if (elementname.StartsWith("ResourceFile"))
                    {
                        sortedList.Add(elementname, adapter.GetValue(file).ToString());
                    }
                }
                foreach (string key in sortedList.Keys)
                {
                    returnValue.Add(sortedList[key]);
                }
            }

            // Only when no resource file was found: the model's TranslationDomain value comes
            // first and the caller's non-empty domain second, so both can be returned.
            if (returnValue.Count == 0)
            {
                adapter.TryGetValue(root, "MetaInformation\\Translator\\TranslationDomain", out translationDomain);
                if (translationDomain != null)
                {
                    String pluginDomain = adapter.GetValue(translationDomain).ToString();
                    returnValue.Add(pluginDomain);
                }
                if (domain != null && domain != string.Empty)
                {
                    returnValue.Add(domain);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns one pair mapping a source object to its resource key; for Name the element name
        /// maps to Name_&lt;name&gt;, e.g. Speed maps to Name_Speed.
        /// </summary>
        protected virtual Dictionary<object, string> GetEntityKeys<Element, Unifier>(object entity, TranslatableProperty property)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Element element = entity as Element;
            if (element == null)
            {
                throw new NotSupportedException("Entity '" + entity + "' is not supported by this TranslatorPlugin");
            }
            Unifier adapter = new Unifier();
            Dictionary<object, string> returnValue = new Dictionary<object, string>();
            string key = String.Empty;
            switch (property)
            {
                case TranslatableProperty.Name:
                    {
                        key = "Name_" + adapter.GetName(element);
                        returnValue.Add(adapter.GetName(element), key);
                    }
                    break;
                case TranslatableProperty.Description:
                    {
                        key = "Description_" + adapter.GetName(element);
                        returnValue.Add(key, key);///! only case key should provide a description
                    }
                    break;
                default:
                    // Any property other than Name and Description throws
                    // PropertyNotSupportedException.
                    throw new PropertyNotSupportedException(property.ToString(), entity.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// Expands placeholders in the translated string by translating the element named by each
        /// placeholder's path through tc and putting that text in its place.
        /// </summary>
        protected virtual object FormatReturnValue<Node, Element, Unifier>(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
            where Node : class, Element
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            // The translated data must be a string, or this cast throws.
            string s = (string)translatedData;

            Element element = entity as Element;
            Unifier adapter = new Unifier();

            // Path is any text without quotes and Property a word that must name a
            // TranslatableProperty; e.g. <[['..\Speed', Name]]> gives path ..\Speed and property
            // Name.
            Regex expression = new Regex(@"<\[\[\s*'(?<Path>[^']+)'\s*,\s*(?<Property>\w+)\s*\]\]>", RegexOptions.Compiled);
            MatchEvaluator evaluator = delegate (Match match)
            {
                string path = match.Groups["Path"].Value;
                string propertyname = match.Groups["Property"].Value;

                Element target;
                target = default(Element);

                Node entry;
                entry = default(Node);

                // Leading .\ segments are dropped; a path then starting with \ is resolved from
                // the root, otherwise from the element itself when it is a Node, from its parent
                // after removing one ..\ prefix, or else the element itself is translated and the
                // path is not used.
                while (path.StartsWith(@".\"))
                {
                    path = path.Substring(2);
                }
                if (path.StartsWith(@"\"))
                {
                    entry = (Node)adapter.GetRoot(element);
                }
                else
                {
                    if (element is Node)
                    {
                        entry = (Node)(object)element;
                    }
                    else if (path.StartsWith(@"..\"))
                    {
                        path = path.Substring(3);
                        entry = (Node)adapter.GetParent(element);
                    }
                    else
                    {
                        target = element;
                    }
                    // An empty path becomes "." so the lookup returns the entry itself, as for a
                    // placeholder path of just .\ on a node.
                    if (path == string.Empty)
                    {
                        path = ".";
                    }
                }
                if (target == null)
                {
                    if (!adapter.TryGetElement(entry, path, ref target))
                    {
                        // A path that cannot be resolved is replaced by #### instead of failing
                        // the whole text.
                        return "####";
                    }
                }
                // Enum.Parse is case-sensitive here and throws for a property name that is not a
                // TranslatableProperty member.
                TranslatableProperty enumProperty = (TranslatableProperty)Enum.Parse(typeof(TranslatableProperty), propertyname);
                return (string)tc.Translate(target, enumProperty, domain);
            };

            // Execute the regular expresssion
            // Check the pattern 'pattern' + anything
            string old;
            string result = s;
            // Replacement repeats until the text stops changing, so placeholders brought in by a
            // nested translation are expanded as well.
            do
            {
                old = result;
                result = expression.Replace(old, evaluator);
            }
            while (old != result);

            return result;
        }

        /// <summary>
        /// Returns the value of MetaInformation\Translator\TranslationDomain under the element's
        /// root, or null when the model has none.
        /// </summary>
        protected virtual string GetDomainFromDataModel<Element, Unifier>(object entity)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            Element element = entity as Element;
            if (element == null)
            {
                throw new NotSupportedException("Entity '" + entity + "' is not supported by this TranslatorPlugin");
            }
            Unifier adapter = new Unifier();
            Element root = adapter.GetRoot(element);
            Element translationDomain;
            translationDomain = default(Element);
            if (adapter.TryGetValue(root, "MetaInformation\\Translator\\TranslationDomain", out translationDomain))
            {
                return (string)(object)adapter.GetValue(translationDomain);
            }

            return null;
        }

        /// <summary>
        /// Builds the text used when no resource entry applies: with no domain and a model domain
        /// present it retranslates through tc in that domain; otherwise Name gives the plain
        /// element name and Description a fixed text behind DefaultPrefix.
        /// </summary>
        protected virtual object GetDefaultReturnValue<Element, Unifier>(object entity, TranslatableProperty property, object value, string domain, ITranslationContext tc)
            where Element : class
            where Unifier : struct, IUnify<Element>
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

            string returnValue = string.Empty;
            switch (property)
            {
                case TranslatableProperty.Name:
                    returnValue = adapter.GetName(element);
                    break;
                case TranslatableProperty.Description:
                    returnValue = DefaultPrefix + ("No description");
                    break;
                default:
                    throw new PropertyNotSupportedException(property.ToString(), entity.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// With an empty domain and a model domain present, the whole lookup is handed to tc with
        /// that domain; otherwise TranslatorPlugin.Translate runs with the domain as given.
        /// </summary>
        public virtual bool Translate<Element, Unifier>(object entity, TranslatableProperty property, string domain, ITranslationContext tc, out object translation)
            where Element : class
            where Unifier : struct, IUnify<Element>
        {
            string dom = domain;
            if (string.IsNullOrEmpty(domain))
            {
                dom = GetDomainFromDataModel<Element, Unifier>(entity);
                if (!string.IsNullOrEmpty(dom))
                {
                    return tc.Translate(entity, property, dom, out translation);
                }
            }
            return base.Translate(entity, property, domain, tc, out translation);
        }
        #endregion
    }
}
