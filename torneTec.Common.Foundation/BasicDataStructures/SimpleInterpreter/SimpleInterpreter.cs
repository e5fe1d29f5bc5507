/*
 * Builds objects from XML by looking up each element's name in a table of command delegates and
 * calling the command found. Commands build nested results by calling back into Interpret, usually
 * through GetInterpretAllChildren, so an object tree is built from the leaves upwards. Variables
 * sit in a chain of Scope objects: PushScope opens a child of the current scope and PopScope
 * returns to its parent, so callers should pair the two around nested work. The attribute helpers
 * read optional attributes and fall back to a given default when the attribute is missing or
 * unparsable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter
{
    /// <summary>
    /// Interprets XML element by element: each element name names a command, which gets the node
    /// and returns the object it stands for. Unknown elements, text and comments give null.
    /// Variables live in nested scopes.
    /// </summary>
    public class SimpleInterpreter
    {
        /// <summary>
        /// Names use the dictionary's default string comparer, which is case-sensitive: a command
        /// registered as "Quote" is not found for an element named "quote".
        /// </summary>
        private readonly Dictionary<string, Functor<XmlNode, object>> m_Functors = new Dictionary<string, Functor<XmlNode, object>>();
        /// <summary>
        /// The root scope has no parent, and PopScope never moves above it.
        /// </summary>
        private Scope m_CurrentScope = new Scope(null);

        public Scope CurrentScope
        {
            get { return m_CurrentScope; }
        }

        /// <summary>Registers a command; a later one of the same name replaces the earlier.</summary>
        public void AddInterpreterFunctor(string name, Functor<XmlNode, object> functor)
        {
            m_Functors[name] = functor;
        }

        /// <summary>Registers a command that also gets the interpreter.</summary>
        public void AddFullInterpreterFunctor(string name, Functor<SimpleInterpreter, XmlNode, object> functor)
        {
            // The wrapper captures this interpreter, so the command receives it on every call and
            // still fits the same table as the plain commands.
            m_Functors[name] = delegate(XmlNode node) { return functor(this, node); };
        }

        public bool HasInterpreterFunctor(string name)
        {
            return m_Functors.ContainsKey(name);
        }

        public object Interpret(XmlNode node)
        {
            Functor<XmlNode, object> functor;
            // Null nodes, text, comments, whitespace and element names with no command all give
            // null instead of throwing, so a caller cannot tell them from a command that returns
            // null.
            if (node == null || node.NodeType != XmlNodeType.Element || !m_Functors.TryGetValue(node.Name, out functor))
            {
                return null;
            }
            return functor(node);
        }

        /// <summary>Interprets the document element of an XML file.</summary>
        public object Interpret(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // Load throws on a missing file or malformed XML, and the exception reaches the
            // caller.
            doc.Load(fileName);
            return Interpret(doc.DocumentElement);
        }

        /// <summary>The results of the child elements, in order (null where a child gives nothing).</summary>
        public object[] GetInterpretAllChildren(XmlNode node)
        {
            List<object> result = new List<object>();
            foreach (XmlNode child in node.ChildNodes)
            {
                // Non-element children are skipped, but an element with no command still adds a
                // null, so the positions follow the element order: for <A/><!--c--><B/> with only
                // B registered, the result is [null, result of B].
                if (child.NodeType == XmlNodeType.Element)
                {
                    result.Add(Interpret(child));
                }
            }
            return result.ToArray();
        }

        public void CreateVariable(string name, object value)
        {
            // The variable is defined in the innermost scope only. It hides an outer variable of
            // the same name until that scope is popped, and defining the name again in the same
            // scope replaces its value.
            m_CurrentScope.Define(name, value);
        }

        public void PushScope()
        {
            m_CurrentScope = new Scope(m_CurrentScope);
        }

        public void PopScope()
        {
            // A pop at the root is ignored, so extra pops leave the interpreter at the root scope.
            if (m_CurrentScope.Parent != null)
            {
                m_CurrentScope = m_CurrentScope.Parent;
            }
        }

        public string GetStringAttribute(XmlNode node, string attrName, string defaultValue)
        {
            // Attributes is null for nodes other than elements. Attribute names are
            // case-sensitive.
            XmlAttribute attr = node.Attributes == null ? null : node.Attributes[attrName];
            return attr == null ? defaultValue : attr.Value;
        }

        public string GetNameAttribute(XmlNode node, string defaultValue)
        {
            return GetStringAttribute(node, "Name", defaultValue);
        }

        public string GetRoleAttribute(XmlNode node)
        {
            return GetStringAttribute(node, "Role", null);
        }

        public bool GetBoolAttribute(XmlNode node, string attrName, bool defaultValue)
        {
            bool value;
            string s = GetStringAttribute(node, attrName, null);
            // bool.TryParse accepts "true" or "false" in any letter case, and Trim lets " True "
            // through; "1" or "yes" gives the default.
            return s != null && bool.TryParse(s.Trim(), out value) ? value : defaultValue;
        }

        public int GetIntAttribute(XmlNode node, string attrName, int defaultValue)
        {
            int value;
            string s = GetStringAttribute(node, attrName, null);
            // The invariant culture with NumberStyles.Integer allows a sign and surrounding
            // whitespace, so "-5" gives -5. "1,000", "1.5" and values outside the int range give
            // the default.
            return s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>A level of variables; a name not defined here is looked up in the parent.</summary>
        public class Scope
        {
            private readonly Dictionary<string, object> m_Variables = new Dictionary<string, object>();

            public Scope(Scope parent)
            {
                Parent = parent;
            }

            public Scope Parent { get; private set; }

            public void Define(string name, object value)
            {
                m_Variables[name] = value;
            }

            public bool IsDefined(string name)
            {
                // A name defined with a null value counts as defined, even though Contents returns
                // null for it just as for an undefined name.
                return m_Variables.ContainsKey(name) || (Parent != null && Parent.IsDefined(name));
            }

            public object Contents(string name)
            {
                object value;
                if (m_Variables.TryGetValue(name, out value))
                {
                    return value;
                }
                // The lookup climbs parent by parent, so the nearest definition wins; it gives
                // null only after the root is passed.
                return Parent == null ? null : Parent.Contents(name);
            }
        }
    }
}
