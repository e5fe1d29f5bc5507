/*
 * Implements a button-style user control that shows an image and a text label, and re-raises its
 * inner button's clicks as its own Click event. The ImageSource change callback copies each new
 * bitmap straight into the inner image element. The Text setter raises PropertyChanged, so the
 * label, bound through the DataContext, refreshes only when Text is assigned through that setter.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media.Imaging;

  public partial class BackstageButton : UserControl, INotifyPropertyChanged
  {

    public event RoutedEventHandler Click;
    public event PropertyChangedEventHandler PropertyChanged;

    public BackstageButton()
    {
      InitializeComponent();

      // The label's bindings resolve against this control, which is how Text reaches it.
      this.textBox.DataContext = this;
    }

    public BitmapSource ImageSource
    {
      get
      {
        return (BitmapSource)GetValue(ImageSourceProperty);
      }
      set
      {
        SetValue(ImageSourceProperty, value);
      }
    }

    public string Text
    {
      get { return (string)GetValue(TextProperty); }
      set
      {
        SetValue(TextProperty, value);
        OnPropertyChanged("Text");
      }
    }

    /// <summary>
    /// Shows "Button" until a caller assigns Text.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(BackstageButton), new UIPropertyMetadata("Button"));

    /// <summary>
    /// AffectsMeasure and AffectsRender make a new image trigger layout and a redraw.
    /// </summary>
    public static readonly DependencyProperty ImageSourceProperty =
        DependencyProperty.Register("ImageSource", typeof(BitmapSource), typeof(BackstageButton),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
                new PropertyChangedCallback(OnSourceChanged)));

    /// <summary>
    /// sets the focus on button
    /// </summary>
    public void SetDefaultFocus()
    {
      // Sets the inner button as the logical focus within this control's focus scope.
      FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), this.button);
    }

    /// <summary>
    /// handles the dependency property
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      BackstageButton textBoxBounded = (BackstageButton)d;
      if (textBoxBounded != null)
      {
        textBoxBounded.bitmap.Source = (BitmapSource)e.NewValue;
      }
    }

    /// <summary>
    /// Button_Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
      if (this.Click != null)
      {
        // Passes this control, not the inner button, as sender.
        this.Click(this, e);
      }
    }

    /// <summary>
    /// OnPropertyChanged
    /// </summary>
    /// <param name="name">name</param>
    private void OnPropertyChanged(string name)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }
  }
}
