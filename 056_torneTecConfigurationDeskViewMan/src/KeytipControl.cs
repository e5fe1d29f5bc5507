namespace torneTec.ConfigurationDesk.ViewManager
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Keyboard tip control
  /// </summary>
  public partial class KeyTipControl : UserControl
  {
    public static DependencyProperty TextProperty =
    DependencyProperty.Register("Text", typeof(string), typeof(KeyTipControl), new PropertyMetadata("X", new PropertyChangedCallback(OnTextChanged)));

    /// <summary>
    /// KeyTipControl
    /// </summary>
    public KeyTipControl()
    {
      InitializeComponent();
      // The TextBlock binds to Text, so its DataContext must be this control.
      this.textBlock.DataContext = this;
    }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>
    /// The text.
    /// </value>
    public string Text
    {
      get
      {
        return (string)GetValue(TextProperty);
      }

      set
      {
        // A change goes through OnTextChanged, which writes the same value back; the property
        // system skips equal values, so this does not loop.
        SetValue(TextProperty, value);
      }
    }

    /// <summary>
    /// Called when [text changed].
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      ((KeyTipControl)obj).Text = (string)args.NewValue;
    }
  }
}
