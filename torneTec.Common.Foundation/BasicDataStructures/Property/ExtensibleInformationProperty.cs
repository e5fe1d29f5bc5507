/*
 * Lets a property's additional information come from elsewhere: while a functor is set, reading or
 * writing goes through it, and while it is null the inherited table is used.
 */
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>A property whose additional information is read and written through exchangeable functors.</summary>
    public class ExtensibleInformationProperty<K, V> : SimpleProperty<K, V>, IProperty<K, V>
    {
        public Functor<string, object> AdditionalInformationFunctor { get; set; }

        public VoidFunctor<string, object> SetAdditionalInformationFunctor { get; set; }

        /// <summary>
        /// The class lists IProperty&lt;K, V&gt; again, so calls through that interface reach these
        /// hiding methods; calls through a SimpleProperty reference still reach the base table.
        /// </summary>
        public new object AdditionalInformation(string name)
        {
            return AdditionalInformationFunctor != null ? AdditionalInformationFunctor(name) : base.AdditionalInformation(name);
        }

        public new void SetAdditionalInformation(string name, object value)
        {
            if (SetAdditionalInformationFunctor != null)
                SetAdditionalInformationFunctor(name, value);
            else
                base.SetAdditionalInformation(name, value);
        }
    }
}
