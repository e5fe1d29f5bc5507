using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace torneTec.LogViewerComponent.LogFileView
{
	/// <summary>
	/// Helper functions for WPF elements
	/// </summary>
	internal static class WpfHelper
	{
		#region 1. Windows Message Window Handling

		// functions to set keyboard focus for WPF elements
		[DllImport("user32.dll")]
		private static extern IntPtr GetFocus();

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr SetFocus(IntPtr hWnd);

		#endregion

		#region 2. Enabling UI Automation

		/// <summary>
		/// Templates are applied first so template-generated children exist before the child count
		/// is read.
		/// </summary>
		internal static IEnumerable<DependencyObject> GetVisualDescendants(this DependencyObject element)
		{
			FrameworkElement fe = element as FrameworkElement;
			if (fe != null)
				fe.ApplyTemplate();

			int childCount = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < childCount; i++)
			{
				var visualChild = VisualTreeHelper.GetChild(element, i);
				if (visualChild != null)
				{
					yield return visualChild;
					// Depth-first order: each child is yielded before its own descendants, and
					// deep trees recurse once per level.
					foreach (DependencyObject childOfChild in visualChild.GetVisualDescendants())
					{
						yield return childOfChild;
					} 
				}
			}
		}

		// set keyboard focus to current WPF control
		internal static IntPtr SetFocusOnClickHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			const int WM_LBUTTONDOWN = 0x0201; // left mouse button
			// Only a left click moves focus; all other messages pass through untouched.
			if (msg == WM_LBUTTONDOWN)
			{
				// SetFocus is skipped when the window already has focus to avoid redundant focus
				// changes.
				if (hwnd != GetFocus())
				{
					SetFocus(hwnd);
				}
			}
			// handled is left unchanged so the click still reaches the control.
			return IntPtr.Zero; // keep processing other hooks
		}

		#endregion
	}
}
