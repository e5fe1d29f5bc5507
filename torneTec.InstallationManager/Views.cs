/*
 * Builds a window in code that shows one check box per item of its DataContext's PropertyItems,
 * each labelled by the item's DisplayName and checked by its Value; the window sets no DataContext
 * itself, so the caller must assign one for the bindings to resolve.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace torneTec.InstallationManager.Views
{
    /// <summary>
    /// Lists the PropertyItems (BoolPropertyViewModel) of its DataContext as check boxes.
    /// </summary>
    public class ConfigureBooleanPropertiesDialog : Window
    {
        public ConfigureBooleanPropertiesDialog()
        {
            Title = "Configure visibility";
            SizeToContent = SizeToContent.WidthAndHeight;
            // A factory rather than a control, so the template creates a fresh check box for every
            // item in the list.
            FrameworkElementFactory checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding("DisplayName"));
            checkBox.SetBinding(ToggleButtonIsChecked, new Binding("Value"));
            ItemsControl items = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = checkBox } };
            items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("PropertyItems"));
            Content = items;
        }

        /// <summary>
        /// CheckBox inherits IsChecked from ToggleButton, whose binding is two-way by default, so
        /// ticking a box writes back to Value.
        /// </summary>
        private static DependencyProperty ToggleButtonIsChecked => System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;
    }
}
