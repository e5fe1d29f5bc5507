using System;
using System.ComponentModel;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.ITypeImpl
{
    /// <summary>
    /// The type of the values of one CLR type. A value of another type is converted through the
    /// CLR type's TypeConverter. With no CLR type, no value is of the type (unchangeable).
    /// </summary>
    public class SimpleType : IType
    {
        public SimpleType(string name, Type cSharpType)
        {
            Name = name;
            CSharpType = cSharpType;
        }

        public string Name { get; private set; }

        public Type CSharpType { get; private set; }

        public event VoidFunctor<object, ITypeChangedEventArgs> Changed;

        /// <summary>Registers the standard types under their names ("bool", "unchangeable", "image", "empty", "string", "int", "double").</summary>
        public static void RegisterStandardTypes()
        {
            ITypeServicePoint.RegisterType("unchangeable", ITypeServicePoint.unchangeableType);
            ITypeServicePoint.RegisterType("bool", ITypeServicePoint.boolType);
            ITypeServicePoint.RegisterType("image", ITypeServicePoint.imageType);
            ITypeServicePoint.RegisterType("empty", new SimpleType("empty", null));
            ITypeServicePoint.RegisterType("string", new SimpleType("string", typeof(string)));
            ITypeServicePoint.RegisterType("int", new SimpleType("int", typeof(int)));
            ITypeServicePoint.RegisterType("double", new SimpleType("double", typeof(double)));
        }

        public bool IsValue(object v)
        {
            return CSharpType != null && CSharpType.IsInstanceOfType(v);
        }

        public bool FromArbitraryValue(ref object v)
        {
            if (CSharpType == null || v == null)
            {
                return false;
            }
            if (IsValue(v))
            {
                return true;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(CSharpType);
            try
            {
                if (!converter.CanConvertFrom(v.GetType()))
                {
                    return false;
                }
                v = converter.ConvertFrom(v);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
