using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Function;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>
    /// The outer property read at the value of the inner one: K -> M (inner) -> V (outer).
    /// A change of either is passed on as a change of every value.
    /// </summary>
    public class ConcatProperties<K, M, V> : SimpleProperty<K, V>
    {
        private IProperty<K, M> m_Inner;
        private IProperty<M, V> m_Outer;

        public ConcatProperties()
        {
            SetGetterFunction(delegate(K k)
            {
                if (m_Inner == null || m_Outer == null)
                {
                    return default(V);
                }
                return m_Outer.GetValue(m_Inner.GetValue(k));
            });
        }

        public void SetInnerProperty(IProperty<K, M> inner)
        {
            if (m_Inner != null)
            {
                m_Inner.Changed -= InnerChanged;
            }
            m_Inner = inner;
            if (m_Inner != null)
            {
                m_Inner.Changed += InnerChanged;
            }
        }

        public void SetOuterProperty(IProperty<M, V> outer)
        {
            if (m_Outer != null)
            {
                m_Outer.Changed -= OuterChanged;
            }
            m_Outer = outer;
            if (m_Outer != null)
            {
                m_Outer.Changed += OuterChanged;
            }
        }

        /// <summary>A function as the inner part.</summary>
        public void SetInnerFunction(Functor<K, M> inner)
        {
            SimpleProperty<K, M> p = new SimpleProperty<K, M>();
            p.SetGetterFunction(inner);
            SetInnerProperty(p);
        }

        /// <summary>A function as the outer part.</summary>
        public void SetOuterFunction(Functor<M, V> outer)
        {
            SimpleProperty<M, V> p = new SimpleProperty<M, V>();
            p.SetGetterFunction(outer);
            SetOuterProperty(p);
        }

        private void InnerChanged(object sender, PropertyChangedEventArgs<K, M> eA)
        {
            RaiseEvent(null);
        }

        private void OuterChanged(object sender, PropertyChangedEventArgs<M, V> eA)
        {
            RaiseEvent(null);
        }
    }

    /// <summary>A property whose values are a function applied to the values of another property.</summary>
    public class ConcatPropertyFunction<K, M, V> : SimpleProperty<K, V>
    {
        public ConcatPropertyFunction(IFunction<M, V> function, IProperty<K, M> property)
        {
            SetGetterFunction(delegate(K k) { return function.Apply(property.GetValue(k)); });
            property.Changed += delegate { RaiseEvent(null); };
        }
    }
}
