/*
 * Changes the native style of WPF windows through user32 calls and keeps a static list of windows
 * in the order callers register them. Each style method reads the window's style word, clears bits
 * and writes the result back. WindowInteropHelper.Handle is zero until the native window exists,
 * so these calls only have effect after it is created. Callers must add and remove windows
 * themselves; the most recently added one counts as topmost.
 */
namespace torneTec.ProjectExperimentControls.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Interop;
    using torneTec.Common.Types.Utilities;

    public class DialogUtilities
    {
        public const int GwlStyle = -16;
        public const int WsMaximizebox = 65536;      // hex 0x10000
        public const int WsMinimizebox = 131072;     // hex 0x20000
        public const int WsSysMenu = 524288;         // hex 0x80000

        private static List<Window> windowStack = new List<Window>();
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong(IntPtr handle, int index, int newValue);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr handle, int index);

        public static void SetDialogSettings(Window window)
        {
            WindowInteropHelper windowHelper = new WindowInteropHelper(window);
            long style = GetWindowLong(windowHelper.Handle, GwlStyle);
            // Clears the maximize and minimize box bits. For example, style 0x00CF0000 becomes
            // 0x00CC0000, and every other bit is kept.
            SetWindowLong(windowHelper.Handle, GwlStyle, (int)(style & ~WsMaximizebox & ~WsMinimizebox));
        }

        public static void SetMinimalDialogSettings(Window window)
        {
            WindowInteropHelper windowHelper = new WindowInteropHelper(window);
            long style = GetWindowLong(windowHelper.Handle, GwlStyle);
            // Removing the system menu bit also removes the title bar icon menu and the close
            // button.
            SetWindowLong(windowHelper.Handle, GwlStyle, (int)(style & ~WsSysMenu));
        }

        public static void AddWindowToStack(Window window)
        {
            windowStack.Add(window);
        }

        public static void RemoveWindowFromStack(Window window)
        {
            windowStack.Remove(window);
        }

        public static Window GetTopMostWindow()
        {
            if (windowStack.Count > 0)
            {
                // The last added window counts as topmost; an empty list gives null.
                return windowStack[windowStack.Count - 1];
            }
            return null;
        }
    }
}
