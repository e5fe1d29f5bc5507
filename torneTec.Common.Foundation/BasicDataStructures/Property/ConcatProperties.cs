using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>The outer property (or function) applied to the value of the inner one: outer(inner(k)).</summary>
    public class ConcatProperties<K, M, V> : SimpleProperty<K, V>
    {
        private Functor<K, M> m_Inner;
        private Functor<M, V> m_Outer;

        public ConcatProperties()
        {
            SetGetterFunction(delegate(K k) { return m_Outer(m_Inner(k)); });
        }

        /// <summary>Writes a value through the property; null when it cannot be written.</summary>
        public VoidFunctor<K, V> SetterFunction { get; set; }

        public void SetInnerProperty(IProperty<K, M> p)
        {
            m_Inner = p.GetValue;
        }

        public void SetInnerFunction(Functor<K, M> f)
        {
            m_Inner = f;
        }

        public void SetOuterProperty(IProperty<M, V> p)
        {
            m_Outer = p.GetValue;
        }

        public void SetOuterFunction(Functor<M, V> f)
        {
            m_Outer = f;
        }
    }
}
