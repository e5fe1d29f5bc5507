namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
  using torneTec.ProjectExperimentControls.Interfaces;
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Documents;
  using System.Windows.Input;
  using System.Windows.Interop;

  /// <summary>
  /// The navigator tree control
  /// </summary>
  public partial class NavigatorTree : UserControl, INotifyPropertyChanged, IDisposable, IKeyboardInputSite
  {
    /// <summary>
    /// Attached to TreeViewItems, where a value of true scrolls the item into view. It is
    /// registered as private, so only the static Get and Set accessors below reach it.
    /// </summary>
    private static readonly DependencyProperty BringIntoViewWhenSelectedProperty = DependencyProperty.RegisterAttached("BringIntoViewWhenSelected", typeof(bool), typeof(NavigatorTree), new UIPropertyMetadata(false, new PropertyChangedCallback(OnBringIntoViewWhenSelectedChanged)));

    /// <summary>
    /// Using a DependencyProperty as the backing store for Project.  This enables animation, styling, binding, etc...
    /// </summary>
    public static readonly DependencyProperty ProjectProperty =
        DependencyProperty.Register("Project", typeof(IProject), typeof(NavigatorTree), new PropertyMetadata(null, OnProjectPropertyChanged));

    /// <summary>
    /// Set by Dispose(bool), so any later call there does nothing.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Created on the first SetParent call and cleared by Dispose. It is null while the control is
    /// not hosted in a native parent window.
    /// </summary>
    private HwndSourceEx source;

    /// <summary>
    /// Gets or sets the project.
    /// </summary>
    /// <value>
    /// The project.
    /// </value>
    public IProject Project
    {
      get { return (IProject)GetValue(ProjectProperty); }
      set { SetValue(ProjectProperty, value); }
    }

    /// <summary>
    /// Called when [project property changed].
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void OnProjectPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      var us = source as NavigatorTree;
      if (us != null)
      {
        // A non-null project initializes the view model and raises PropertyChanged with a null
        // name, meaning all properties changed. A null project uninitializes the view model
        // instead.
        var project = e.NewValue as IProject;
        if (project != null)
        {
          us.ViewModel.Initialize(project);
          us.OnPropertyChanged(null);
        }
        else
        {
          us.ViewModel.Uninitialize();
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether [bring into view when selected] is enabled.
    /// </summary>
    /// <param name="treeViewItem">The tree view item.</param>
    /// <returns>true if enabled.</returns>
    public static bool GetBringIntoViewWhenSelected(TreeViewItem treeViewItem)
    {
      return (bool)treeViewItem.GetValue(BringIntoViewWhenSelectedProperty);
    }

    /// <summary>
    /// Sets a value indicating whether [bring into view when selected] or not
    /// </summary>
    /// <param name="treeViewItem">The tree view item.</param>
    /// <param name="value">flag for view selection.</param>
    public static void SetBringIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
    {
      treeViewItem.SetValue(BringIntoViewWhenSelectedProperty, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NavigatorTree"/> class.
    /// </summary>
    public NavigatorTree()
    {
      // Set before InitializeComponent so the view model already exists when the XAML bindings are
      // created.
      this.DataContext = new ProjectsViewModel();

      this.InitializeComponent();
    }

    /// <summary>
    /// Gets the projects view model.
    /// </summary>
    /// <value>
    /// The view model.
    /// </value>
    public ProjectsViewModel ViewModel
    {
      get
      {
        // Null if DataContext has been replaced by an object of another type.
        return DataContext as ProjectsViewModel;
      }
    }

    /// <summary>
    /// Gets the owner window's handle, if it has been specified.
    /// </summary>
    public IntPtr OwnerWindowHandle
    {
      get
      {
        // Zero until SetParent has created the source, and zero again after Dispose.
        IntPtr ret = IntPtr.Zero;
        if (this.source != null)
        {
          ret = this.source.Handle;
        }

        return ret;
      }
    }

    /// <summary>
    /// The IntPtr parameter is a window handle (HWND). This control is re-parented to this HWND.
    /// </summary>
    /// <param name="parentHandle">The parent handle.</param>
    /// <returns>
    /// The hwnd source
    /// </returns>
    public IntPtr SetParent(IntPtr parentHandle)
    {
      // The source is built only once. Later calls ignore parentHandle, redraw the control and
      // return the existing handle.
      if (this.source == null)
      {
        var parameters = new HwndSourceParameters(this.Name)
        {
          PositionX = 0,
          PositionY = 0,
          ParentWindow = parentHandle,
          WindowStyle = 0x56000000 // WS_VISIBLE | WS_CHILD | WS_CLIPCHILDREN | WS_CLIPSIBLINGS
        };

        // create the source and specify this control as the root visual
        this.source = new HwndSourceEx(parameters)
        {
          SizeToContent = SizeToContent.WidthAndHeight,
        };

        // AdornerDecorator is required by the context menu implementation:
        //   '...and a UIElement that is not connected to a presentation source
        //   cannot determine DPI. As a result, contextmenu will no longer work.'
        if (!(this.Parent is ProjectExperimentControl))
        {
          // When the parent is ProjectExperimentControl, this control is not made the source's
          // root visual here.
          this.source.RootVisual = new AdornerDecorator
          {
            Child = this,
          };
        }

        // hook up windows messages -- pass them to your interop code
        this.source.AddHook(WndProc);

        // the HwndSource needs to be set up to receive the keyboard input
        this.source.KeyboardInputSite = this;

        // make sure the ViewModel gets instantiated here without the
        // preceeding reference once we are fully setup
        if (this.source.CompositionTarget != null)
        {
          _ = this.ViewModel;
        }
      }

      // Forces a synchronous render pass, so the control is drawn in its new parent before the
      // handle is returned.
      this.Refresh();

      return this.source.Handle;
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      if (this.source != null)
      {
        // The message handler is unhooked before the source is dropped, so no further messages
        // reach WndProc through it.
        this.source.RemoveHook(WndProc);
        this.source = null;
      }

      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose unmanaged and managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing && (this.source != null))
        {
          this.source.RemoveHook(WndProc);
          this.source = null;
        }

        this.disposed = true;
      }
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Called when [property changed].
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Windows message handler function
    /// </summary>
    /// <param name="hwnd">a window handle (HWND)</param>
    /// <param name="msg">the message ID</param>
    /// <param name="wParam">the message's wParam value</param>
    /// <param name="lParam">the message's lParam value</param>
    /// <param name="handled">whether or not the window message has been handled</param>
    /// <returns>
    /// The result of the message processing.
    /// </returns>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // WM_GETDLGCODE: request arrow keys, all keys and characters.
      if (msg == 0x0087)
      {
        // Marking the message handled returns DLGC_WANTARROWS | DLGC_WANTALLKEYS | DLGC_WANTCHARS
        // (0x01 | 0x04 | 0x80 = 0x85). The host's dialog manager then leaves arrow and Tab keys to
        // this control.
        handled = true;
        return new IntPtr(0x0085);
      }

      // WM_KEYDOWN and WM_SYSKEYDOWN (Alt combinations) go to the view model for shortcut
      // handling. handled stays false, so the key still reaches WPF.
      if (msg == 0x0100 || msg == 0x0104)
      {
        this.ViewModel.HandleContextCommandShortcuts((uint)wParam, (uint)lParam, msg);
      }

      return IntPtr.Zero;
    }

    /// <summary>
    /// Handles the IsVisibleChanged event of the TextBox control.
    /// </summary>
    /// <param name="sender">The UIElement.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private void TextBoxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Runs both when the in-place edit is shown and when it is hidden. The callee acts only on
      // visible text boxes.
      this.FocusAndUpdateInplaceEdit(sender as TextBox);
    }

    /// <summary>
    /// Handles the Loaded event of the TextBox control.
    /// </summary>
    /// <param name="sender">The UIElement.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void InplaceEditLoaded(object sender, RoutedEventArgs e)
    {
      this.FocusAndUpdateInplaceEdit(sender as TextBox);
    }

    /// <summary>
    /// Handles the focus order from embedding application.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>
    /// true if the application handled the focus change itself (in which event the focus manager will do nothing); false if the focus manager should move the focus.
    /// </returns>
    public bool OnNoMoreTabStops(TraversalRequest request)
    {
      // Backward directions (Previous, Left, Up) move focus to the description text box. Every
      // other direction, or a null request, moves focus to the tree.
      bool handled = true;

      if (request != null)
      {
        switch (request.FocusNavigationDirection)
        {
          case FocusNavigationDirection.Previous:
          case FocusNavigationDirection.Left:
          case FocusNavigationDirection.Up:
            {
              handled = false;
            }

            break;
          default:
            break;
        }
      }

      if (handled)
      {
        this.treeViewProjectExperiment.Focus();
      }
      else
      {
        this.textBoxItemInfoDescription.Focus();
      }

      // false is returned on every path, after focus has already been set above.
      return false;
    }

    /// <summary>
    /// The sink.
    /// </summary>
    public IKeyboardInputSink Sink
    {
      // Null until SetParent has created the source.
      get { return this.source; }
    }

    /// <summary>
    /// Unregisters this instance.
    /// </summary>
    public void Unregister()
    {
    }

    /// <summary>
    /// Set the property bindings whether the item should be visible within the viewer
    /// </summary>
    /// <param name="dependencyObject">The dependency Object.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    internal static void OnBringIntoViewWhenSelectedChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
      // Targets that are not TreeViewItems are ignored. Only a change to true scrolls the item,
      // and setting false does nothing.
      var treeViewItem = dependencyObject as TreeViewItem;

      // Only handle the Selected event for TreeViewItems
      if (treeViewItem == null)
      {
        return;
      }

      // Grab the value of the property:
      if (e.NewValue is bool && (bool)e.NewValue == true)
      {
        // If the new value is True, we want to bring this item into view:
        treeViewItem.BringIntoView();
      }
    }

    /// <summary>
    /// Focuses on the specified inplace edit.
    /// </summary>
    /// <param name="textBox">The inplace edit.</param>
    private void FocusAndUpdateInplaceEdit(TextBox textBox)
    {
      if ((textBox != null) && textBox.IsVisible)
      {
        // Re-reads the bound source value so the edit starts from the current text. Selecting all
        // of it lets typing replace it.
        BindingExpression binding = textBox.GetBindingExpression(TextBox.TextProperty);
        if (binding != null)
        {
          binding.UpdateTarget();
        }

        textBox.SelectAll();
        textBox.Focus();
      }
    }
  }
}
