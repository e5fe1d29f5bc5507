using System;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Tells that the values a type takes have changed.</summary>
    public class ITypeChangedEventArgs : EventArgs
    {
    }
}
