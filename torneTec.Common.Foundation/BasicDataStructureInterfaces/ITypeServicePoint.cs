using System;
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.ITypeImpl;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Where the types of property values are found: by name and by CLR type.</summary>
    public static class ITypeServicePoint
    {
        private static readonly Dictionary<string, IType> s_TypesByName = new Dictionary<string, IType>();
        private static readonly Dictionary<Type, IType> s_TypesByType = new Dictionary<Type, IType>();

        /// <summary>Type of values that cannot be changed (takes no value).</summary>
        public static IType unchangeableType = new SimpleType("unchangeable", null);

        public static IType boolType = new SimpleType("bool", typeof(bool));

        public static IType imageType = new SimpleType("image", typeof(System.Drawing.Image));

        public static void RegisterType(string name, IType type)
        {
            s_TypesByName[name] = type;
            SimpleType simpleType = type as SimpleType;
            if (simpleType != null && simpleType.CSharpType != null)
            {
                s_TypesByType[simpleType.CSharpType] = type;
            }
        }

        /// <summary>The type registered under the name; null if none is.</summary>
        public static IType TypeForName(string name)
        {
            IType type;
            return name != null && s_TypesByName.TryGetValue(name, out type) ? type : null;
        }

        /// <summary>The type registered for t, else a type taking the values of t.</summary>
        public static IType TypeForType(Type t)
        {
            IType type;
            if (!s_TypesByType.TryGetValue(t, out type))
            {
                type = new SimpleType(t.Name, t);
                s_TypesByType[t] = type;
            }
            return type;
        }
    }
}
