/*
 * Delegate signature for handlers that receive a spin control's new integer value.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void SpinValueChangedDelegate(int newValue);
}
