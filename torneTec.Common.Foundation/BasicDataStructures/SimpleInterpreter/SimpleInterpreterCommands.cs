using System.Collections;
using System.Windows.Forms;
using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter
{
    /// <summary>
    /// Interpreter commands that make properties over keys of type T, keep a node for later
    /// interpretation and build a context menu from menu lists.
    /// </summary>
    public class SimpleInterpreterCommands<T>
    {
        private readonly SimpleInterpreter m_Interpreter;

        public SimpleInterpreterCommands(SimpleInterpreter interpreter)
        {
            m_Interpreter = interpreter;
        }

        public void AddCommands()
        {
            // <SimpleProp ValueType="name"/>: a property keeping the values set for each key; the
            // value type is the type registered under the name (none without the attribute).
            m_Interpreter.AddInterpreterFunctor("SimpleProp", delegate(XmlNode node)
            {
                ExtendedDictionary<T, object> values = new ExtendedDictionary<T, object>();
                SimpleProperty<T, object> property = new SimpleProperty<T, object>();
                property.GetterFunction = values;
                property.SetSetterFunction(delegate(Pair<T, object> p) { values[p.First] = p.Second; return true; });
                IType type = ITypeServicePoint.TypeForName(m_Interpreter.GetStringAttribute(node, "ValueType", null));
                property.SetValueTypeFunction(delegate { return type; });
                return property;
            });
            // <Quote>child</Quote> gives the child element itself, uninterpreted.
            m_Interpreter.AddInterpreterFunctor("Quote", delegate(XmlNode node)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                        return child;
                }
                return null;
            });
            // <ContextMenu>menus</ContextMenu>: a context menu holding the items of the children's
            // menu lists (or single items), in order.
            m_Interpreter.AddInterpreterFunctor("ContextMenu", delegate(XmlNode node)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                foreach (object menu in m_Interpreter.GetInterpretAllChildren(node))
                {
                    if (menu is ToolStripItem)
                        strip.Items.Add((ToolStripItem)menu);
                    else if (menu is IEnumerable)
                        foreach (object item in (IEnumerable)menu)
                            if (item is ToolStripItem)
                                strip.Items.Add((ToolStripItem)item);
                }
                return strip;
            });
        }
    }
}
