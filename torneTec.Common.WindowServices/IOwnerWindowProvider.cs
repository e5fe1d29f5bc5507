using System;
using System.Runtime.InteropServices;

namespace torneTec.Common.WindowServices
{
    /// <summary>Gives the window that owns the dialogs of the program.</summary>
    [Guid("d3d798ab-d5e5-4365-9d0f-d755c968f0db")]
    public interface IOwnerWindowProvider
    {
        IntPtr GetDefaultOwnerWindowHandle();
    }
}
