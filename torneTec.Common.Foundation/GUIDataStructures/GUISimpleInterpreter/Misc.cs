/*
 * Holds the interpreter and provides the PropertyColumn command as a generic method whose
 * parameters match AddFullInterpreterFunctor, so a caller can register it for a chosen row type T.
 * The caption translator is read each time a column is made, so it can be set or replaced between
 * runs.
 */
using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.GUIDataStructures.Column;

namespace torneTec.Common.Foundation.GUIDataStructures.GUISimpleInterpreter
{
    /// <summary>Interpreter commands for view elements.</summary>
    public class Misc
    {
        private readonly BasicDataStructures.SimpleInterpreter.SimpleInterpreter m_Interpreter;

        public Misc(BasicDataStructures.SimpleInterpreter.SimpleInterpreter interpreter)
        {
            m_Interpreter = interpreter;
        }

        /// <summary>Turns a Caption attribute into the caption shown; null shows it unchanged.</summary>
        public Functor<string, XmlNode, string> InterpretPropertyColumnLocalCaptionTranslatorFunctor { get; set; }

        /// <summary>
        /// &lt;PropertyColumn Caption="..."&gt;property&lt;/PropertyColumn&gt;: a column over the first child that
        /// gives a property; null without one.
        /// </summary>
        public object InterpretPropertyColumn<T>(BasicDataStructures.SimpleInterpreter.SimpleInterpreter sI, XmlNode node)
        {
            // Every child is interpreted before the search starts, including those after the first
            // property. The first child that is an IProperty<T, object> wins, and any other result
            // is skipped.
            foreach (object child in sI.GetInterpretAllChildren(node))
            {
                IProperty<T, object> property = child as IProperty<T, object>;
                if (property == null)
                    continue;
                PropertyColumn<T> column = new PropertyColumn<T>(property);
                string caption = sI.GetStringAttribute(node, "Caption", null);
                if (caption != null)
                {
                    // Without a Caption attribute, neither the translator nor SetLocalCaption
                    // runs, so the column shows the property's own "Caption" information.
                    if (InterpretPropertyColumnLocalCaptionTranslatorFunctor != null)
                        caption = InterpretPropertyColumnLocalCaptionTranslatorFunctor(caption, node);
                    column.SetLocalCaption(caption);
                }
                return column;
            }
            return null;
        }
    }
}
