/*
 * Binds the active project root text block to the shared BackstageViewStartPageData instance right
 * after the XAML loads, with none of the deferred binding the database panel uses.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;

#endregion

namespace torneTec.ConfigurationDesk.ViewManager
{
  /// <summary>
  /// Interaction logic for LocalInformation.xaml
  /// </summary>
  public partial class LocalInformation : UserControl
  {
    public LocalInformation()
    {
      InitializeComponent();
      textBlockActiveProjectRoot.DataContext = BackstageViewStartPageData.Instance;
    }
  }
}
