/*
 * Parameterless void delegate for callbacks that update controls.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    public delegate void UpdateControlsDelegate();
}
