/*
 * Delegate signature for handlers that receive the WPF Key of a pressed key tip.
 */
using System.Windows.Input;
namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void KeyTipPressedDelegate(Key key);
}
