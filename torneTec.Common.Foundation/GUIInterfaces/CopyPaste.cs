using System.Windows.Forms;

namespace torneTec.Common.Foundation.GUIInterfaces
{
    /// <summary>
    /// Copies objects of this program between its views: the data is kept in this process in a data
    /// object under the program's own format.
    /// </summary>
    public static class CopyPaste
    {
        public const string Format = "torneTec.CopyPaste";

        private static IDataObject s_DataObject;

        public static void AddDataToClipboard(object data)
        {
            s_DataObject = new DataObject(Format, data);
        }

        public static object GetDataFromClipboard()
        {
            return GetDataFromDataObject(s_DataObject);
        }

        public static object GetDataFromDataObject(IDataObject dataObject)
        {
            if (dataObject == null || !dataObject.GetDataPresent(Format))
                return null;
            return dataObject.GetData(Format);
        }
    }
}
