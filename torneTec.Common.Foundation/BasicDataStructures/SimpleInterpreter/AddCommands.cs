/*
 * Registers on a SimpleInterpreter the functors for the XML elements Sequence, Null, String, Int,
 * Bool, SetVariable and Variable. Each functor reads its node and returns an object as that
 * element's result.
 */
using System.Globalization;
using System.Xml;

namespace torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter
{
    /// <summary>The commands every interpreter knows: sequences, literal values and variables.</summary>
    public static class AddCommands
    {
        public static void AddBasicCommands(SimpleInterpreter sI)
        {
            // <Sequence>...</Sequence>: interprets the children in order, gives their results.
            sI.AddInterpreterFunctor("Sequence", delegate(XmlNode node) { return sI.GetInterpretAllChildren(node); });
            sI.AddInterpreterFunctor("Null", delegate(XmlNode node) { return null; });
            sI.AddInterpreterFunctor("String", delegate(XmlNode node) { return sI.GetStringAttribute(node, "Value", node.InnerText); });
            sI.AddInterpreterFunctor("Int", delegate(XmlNode node)
            {
                // The text is trimmed and parsed with the invariant culture. Text that is not an
                // int throws FormatException, and a number out of range throws OverflowException.
                return int.Parse(sI.GetStringAttribute(node, "Value", node.InnerText).Trim(), CultureInfo.InvariantCulture);
            });
            sI.AddInterpreterFunctor("Bool", delegate(XmlNode node)
            {
                // bool.Parse accepts True or False in any letter case; anything else throws
                // FormatException.
                return bool.Parse(sI.GetStringAttribute(node, "Value", node.InnerText).Trim());
            });
            // <SetVariable Name="x">child</SetVariable> defines x in the current scope as the child's result.
            sI.AddInterpreterFunctor("SetVariable", delegate(XmlNode node)
            {
                // Every child is interpreted, but only the first result becomes the value; with no
                // child the variable is set to null.
                object[] children = sI.GetInterpretAllChildren(node);
                object value = children.Length > 0 ? children[0] : null;
                sI.CreateVariable(sI.GetNameAttribute(node, null), value);
                // Returning the value lets a SetVariable inside a Sequence also add that value to
                // the sequence's results.
                return value;
            });
            sI.AddInterpreterFunctor("Variable", delegate(XmlNode node)
            {
                return sI.CurrentScope.Contents(sI.GetNameAttribute(node, null));
            });
        }
    }
}
