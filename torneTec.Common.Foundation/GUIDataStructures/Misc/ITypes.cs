using System.Drawing;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.ITypeImpl;

namespace torneTec.Common.Foundation.GUIDataStructures.Misc
{
    /// <summary>The types of the values the views show (colours, fonts), registered by name.</summary>
    public static class ITypes
    {
        public static void Register()
        {
            ITypeServicePoint.RegisterType("color", new SimpleType("color", typeof(Color)));
            ITypeServicePoint.RegisterType("font", new SimpleType("font", typeof(Font)));
            ITypeServicePoint.RegisterType("fontstyle", new SimpleType("fontstyle", typeof(FontStyle)));
        }
    }
}
