using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter
{
    /// <summary>
    /// The GUI commands of the interpreter over elements of type T: a node kept for later
    /// interpretation and a context menu built from menu lists.
    /// </summary>
    public class SimpleInterpreterCommands<T>
    {
        private readonly SimpleInterpreter sI;

        public SimpleInterpreterCommands(SimpleInterpreter simpleInterpreter)
        {
            sI = simpleInterpreter;
        }

        public void AddCommands()
        {
            // <Quote>child</Quote> gives the child element itself, uninterpreted.
            sI.AddInterpreterFunctor("Quote", delegate(XmlNode node)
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
            sI.AddInterpreterFunctor("ContextMenu", delegate(XmlNode node)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                foreach (object menu in sI.GetInterpretAllChildren(node))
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
