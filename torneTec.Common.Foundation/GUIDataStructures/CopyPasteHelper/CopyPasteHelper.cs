using System.Windows.Forms;
using torneTec.Common.Foundation.GUIInterfaces;

namespace torneTec.Common.Foundation.GUIDataStructures.CopyPasteHelper
{
    /// <summary>Sets up copy and paste between the program's views.</summary>
    public static class CopyPasteHelper
    {
        /// <summary>Registers the program's own data format, under which copied objects are kept.</summary>
        public static void InitCopyPasteDefault()
        {
            DataFormats.GetFormat(CopyPaste.Format);
        }
    }
}
