using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructures.SimpleInterpreter
{
    /// <summary>Interpreter commands that make properties over keys of type T.</summary>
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
        }
    }
}
