using System;
using System.Windows.Forms;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// The window calls of the navigator. There is no user32 under Mono: a window handle here is
    /// that of a WinForms control of this process, so the calls act on the controls themselves.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>Places the child window into the parent window; returns the previous parent.</summary>
        internal static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
        {
            Control child = Control.FromHandle(hWndChild);
            if (child == null)
            {
                return IntPtr.Zero;
            }
            IntPtr previous = child.Parent != null ? child.Parent.Handle : IntPtr.Zero;
            child.Parent = Control.FromHandle(hWndNewParent);
            return previous;
        }

        /// <summary>Gives the window the keyboard focus; returns the window that had it.</summary>
        internal static IntPtr SetFocus(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control != null)
            {
                control.Focus();
            }
            return IntPtr.Zero;
        }
    }
}
