/*
 * Answers, for each key and each additional-information name, whether it changed, by looking it up
 * in a table the raiser hands over through the setters. Until a setter runs, an empty table is
 * used.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.Common.Foundation.BasicDataStructures.Property
{
    /// <summary>Property change arguments from a table of the keys whose values changed.</summary>
    public class SimplePropertyChangedEventArgs<K, V> : PropertyChangedEventArgs<K, V>
    {
        private ExtendedDictionary<K, bool> m_Changed = new ExtendedDictionary<K, bool>();

        public void SetChanged(ExtendedDictionaryBiDir<K, bool> changed)
        {
            // The ExtendedDictionaryBiDir passed in takes the place of the default table outright.
            m_Changed = changed;
        }

        private ExtendedDictionary<string, bool> m_AdditionalInformationChanged = new ExtendedDictionary<string, bool>();

        /// <summary>Sets the names of the additional information (see IProperty.AdditionalInformation) that changed.</summary>
        public void SetAdditionalInformationChanged(ExtendedDictionaryBiDir<string, bool> changed)
        {
            m_AdditionalInformationChanged = changed;
        }

        public bool AdditionalInformationChanged(string name)
        {
            return name != null && m_AdditionalInformationChanged[name];
        }

        public bool ValueChanged(K k)
        {
            // A null key is reported as unchanged without touching the table, so null never
            // reaches the lookup.
            return k != null && m_Changed[k];
        }
    }
}
