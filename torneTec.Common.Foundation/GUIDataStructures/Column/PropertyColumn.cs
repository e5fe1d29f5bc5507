using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.GUIInterfaces;

namespace torneTec.Common.Foundation.GUIDataStructures.Column
{
    /// <summary>A view column showing one property's value of each row's element.</summary>
    public class PropertyColumn<T> : IColumn<T>
    {
        private string m_LocalCaption;

        public PropertyColumn(IProperty<T, object> property)
        {
            Property = property;
        }

        public IProperty<T, object> Property { get; private set; }

        /// <summary>The caption set for this column, else the property's "Caption" information.</summary>
        public string Caption
        {
            get { return m_LocalCaption ?? Property.AdditionalInformation("Caption") as string; }
        }

        public void SetLocalCaption(string caption)
        {
            m_LocalCaption = caption;
        }

        public object GetValue(T t)
        {
            return Property.GetValue(t);
        }
    }
}
