using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
    internal class ToggleViewBehavior
    {
        /// <summary>
        /// Dependency property attached to a UI element (e.g. a TreeView). 
        /// Internally, the instance of the Command will be stored in this property
        /// </summary>
        public static readonly DependencyProperty ToggleViewCommandProperty =
            DependencyProperty.RegisterAttached("ToggleViewCommand", typeof(ICommand), typeof(ToggleViewBehavior), new PropertyMetadata(null, OnEnterKeyCommandChanged));

        private static ICommand command;
        private static Control control;

        /// <summary>
        /// Returns the Command instance from the dependency property
        /// </summary>
        public static ICommand GetToggleViewCommand(DependencyObject target)
        {
            return (ICommand)target.GetValue(ToggleViewCommandProperty);
        }

        /// <summary>
        /// Set the command as DependencyProperty value
        /// </summary>
        public static void SetToggleViewCommand(DependencyObject target, ICommand value)
        {
            target.SetValue(ToggleViewCommandProperty, value);
        }

        /// <summary>
        /// This callback is called every time, when the DependencyProperty value has changed.
        /// The new command is stored in a member variable
        /// </summary>
        private static void OnEnterKeyCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Only one command and one control are kept for the whole application, so attaching
            // the property to a second element replaces the first; the first control's handlers
            // stay subscribed but act on the new command.
            command = (ICommand)e.NewValue;
            control = (Control)sender;

            // The cast above throws for any sender that is not a Control, so this check only
            // matters after a null sender.
            if (control != null)
            {
                // Each change of the property subscribes again, so setting it twice on the same
                // control adds the handler twice.
                control.KeyDown += ControlOnKeyDown;
                control.Unloaded += ControlOnUnloaded;
            }
        }

        /// <summary>
        /// Unregister from the events if view is closed
        /// </summary>
        private static void ControlOnUnloaded(object sender, RoutedEventArgs e)
        {
            // The handlers are removed from the stored control, not from the sender, so an earlier
            // control that unloads detaches whichever control was attached last.
            if (control != null)
            {
                control.KeyDown -= ControlOnKeyDown;
                control.Unloaded -= ControlOnUnloaded;

                control = null;
                command = null;
            }
        }

        /// <summary>
        /// Key down handler of the attached control
        /// </summary>
        private static void ControlOnKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
