using System;

namespace torneTec.Common.Foundation.GUIInterfaces
{
    /// <summary>Arguments of a view controller's request (for example for a context menu).</summary>
    public class ViewControllerEventArgs : EventArgs
    {
    }
}
