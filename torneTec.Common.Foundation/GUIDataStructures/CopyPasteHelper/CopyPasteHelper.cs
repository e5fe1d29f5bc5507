namespace torneTec.Common.Foundation.GUIDataStructures.CopyPasteHelper
{
    /// <summary>Sets up copy and paste between the program's views.</summary>
    public static class CopyPasteHelper
    {
        /// <summary>
        /// The default copy and paste is the in-process store of GUIInterfaces.CopyPaste, which is
        /// ready as it is: nothing is registered with the system clipboard (which would need a
        /// display in a process that may have none).
        /// </summary>
        public static void InitCopyPasteDefault()
        {
        }
    }
}
