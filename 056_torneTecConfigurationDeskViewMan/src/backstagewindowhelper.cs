/*
 * Keeps a backstage page's information panel and key-tip visibility up to date. When the page
 * becomes visible, OnVisibleChanged refreshes once and hooks the dispatcher idle event, so
 * UpdateControls runs again at most about once a second while the page is shown. Hiding the page
 * unhooks the event and hides the key tips. Each refresh makes sure the grid holds a
 * LocalInformation panel, reloads the shared start-page data and then raises UpdateControlsEvent
 * so the page can refresh its own controls.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace torneTec.ConfigurationDesk.ViewManager
{
  public class BackstageWindowHelper : INotifyPropertyChanged
  {
    private UserControl currentInformationControl;
    private Grid mainGrid;
    private bool initializationFinalized;
    /// <summary>
    /// Starts at construction time, so the first idle refresh comes at least one second after
    /// creation; showing the page still refreshes at once.
    /// </summary>
    private DateTime lastUpdateTime = DateTime.Now;

    public event UpdateControlsDelegate UpdateControlsEvent;

    public event PropertyChangedEventHandler PropertyChanged;

    public event KeyTipPressedDelegate KeyTipPressed;

    public BackstageWindowHelper(Grid mainGrid)
    {
      this.mainGrid = mainGrid;
      this.KeyTipsVisibility = Visibility.Hidden;
    }

    public Visibility KeyTipsVisibility { get; set; }

    public void OnVisibleChanged(bool visible)
    {
      if (visible)
      {
        ComponentDispatcher.ThreadIdle += new EventHandler(this.ComponentDispatcher_ThreadIdle);
        this.UpdateControls();
      }
      else
      {
        // Removing a new delegate works because delegates for the same target and method compare
        // equal.
        ComponentDispatcher.ThreadIdle -= new EventHandler(this.ComponentDispatcher_ThreadIdle);
        this.ResetKeyTipVisibility();
      }
    }

    internal void FinalizeInitialization() => this.initializationFinalized = true;

    internal void OnPreviewKeyUpOrDown(KeyEventArgs e)
    {
      if (this.KeyTipPressed == null)
        return;
    }

    internal void ToggleKeyTipVisibility()
    {
      this.KeyTipsVisibility = this.KeyTipsVisibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
      // The auto-property raises no change notice itself, so bindings see the new value only
      // through this call.
      this.OnPropertyChanged("KeyTipsVisibility");
    }

    internal void ResetKeyTipVisibility()
    {
      this.KeyTipsVisibility = Visibility.Hidden;
      this.OnPropertyChanged("KeyTipsVisibility");
    }

    private void UpdateControls()
    {
      var projectManager = BackstageViewStartPageData.Instance.ProjectManager;
      // The panel is replaced only when none exists or it has another type. It is then placed at
      // column 6, row 1, spanning 20 rows, and all properties are reloaded; later refreshes reload
      // only the ProjectLocal ones.
      if (this.currentInformationControl == null || this.currentInformationControl.GetType() != typeof (LocalInformation))
      {
        if (this.currentInformationControl != null)
          this.mainGrid.Children.Remove((UIElement) this.currentInformationControl);
        this.currentInformationControl = (UserControl) new LocalInformation();
        Grid.SetColumn((UIElement) this.currentInformationControl, 6);
        Grid.SetRow((UIElement) this.currentInformationControl, 1);
        Grid.SetRowSpan((UIElement) this.currentInformationControl, 20);
        this.mainGrid.Children.Add((UIElement) this.currentInformationControl);
        BackstageViewStartPageData.Instance.UpdateProperties(UpdatePropertiesType.All);
      }
      else
        BackstageViewStartPageData.Instance.UpdateProperties(UpdatePropertiesType.ProjectLocal);
      if (this.UpdateControlsEvent == null)
        return;
      this.UpdateControlsEvent();
    }

    private void ComponentDispatcher_ThreadIdle(object sender, EventArgs e)
    {
      // Throttle example: with lastUpdateTime at 0 s, an idle tick at 0.8 s returns, and one at
      // 1.2 s refreshes and moves lastUpdateTime to 1.2 s.
      if (!(this.lastUpdateTime.AddSeconds(1.0) < DateTime.Now))
        return;
      this.lastUpdateTime = DateTime.Now;
      this.UpdateControls();
    }

    private void OnPropertyChanged(string name)
    {
      if (this.PropertyChanged == null)
        return;
      this.PropertyChanged((object) this, new PropertyChangedEventArgs(name));
    }
  }
}
