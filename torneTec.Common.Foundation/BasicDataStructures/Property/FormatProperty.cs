using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>
    /// The values of several properties put into a format string ({0}, {1}, ...); LineBreakString in the
    /// format stands for a line break.
    /// </summary>
    public class FormatProperty<K, V, W> : SimpleProperty<K, W>
    {
        private readonly List<IProperty<K, V>> m_Properties = new List<IProperty<K, V>>();

        public FormatProperty(string format)
        {
            SetGetterFunction(delegate(K k)
            {
                object[] args = m_Properties.ConvertAll(p => (object)p.GetValue(k)).ToArray();
                string f = string.IsNullOrEmpty(LineBreakString) ? format : format.Replace(LineBreakString, System.Environment.NewLine);
                return (W)(object)string.Format(f, args);
            });
        }

        public string LineBreakString { get; set; }

        public void AddProperty(IProperty<K, V> p)
        {
            m_Properties.Add(p);
        }
    }
}
