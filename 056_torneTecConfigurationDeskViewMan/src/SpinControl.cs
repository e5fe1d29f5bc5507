namespace torneTec.ConfigurationDesk.ViewManager
{
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Timers;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;

  /// <summary>
  /// Delegate for the SpinValueChanged event
  /// </summary>
  /// <param name="value">The changed value</param>
  public delegate void SpinValueChangedDelegate(int value);

  /// <summary>
  /// User control for spin button
  /// </summary>
  public partial class SpinControl : UserControl, INotifyPropertyChanged
  {
    private System.Timers.Timer clickAnimationTimer;
    private System.Timers.Timer valueChangedTimer;
    /// <summary>
    /// This holds the value outside the property system, so it is never validated against MinValue
    /// or MaxValue when set here; it begins at 10, which lies within the default range of 4 to 20.
    /// </summary>
    private int internalValue = 10;

    /// <summary>
    /// Standard dependency property definition
    /// </summary>
    public static DependencyProperty IncrementProperty =
    DependencyProperty.Register("Increment", typeof(int), typeof(SpinControl), new PropertyMetadata(1, new PropertyChangedCallback(OnIncrementChanged)));

    /// <summary>
    /// Standard dependency property definition
    /// </summary>
    public static DependencyProperty MinValueProperty =
    DependencyProperty.Register("MinValue", typeof(int), typeof(SpinControl), new PropertyMetadata(4, new PropertyChangedCallback(OnMinValueChanged)));

    /// <summary>
    /// Standard dependency property definition
    /// </summary>
    public static DependencyProperty MaxValueProperty =
    DependencyProperty.Register("MaxValue", typeof(int), typeof(SpinControl), new PropertyMetadata(20, new PropertyChangedCallback(OnMaxValueChanged)));

    /// <summary>
    /// PropertyChanged event handler
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// SpinValueChanged event
    /// </summary>
    public event SpinValueChangedDelegate SpinValueChanged;

    /// <summary>
    /// SpinControl constructor
    /// </summary>
    public SpinControl()
    {
      this.InitializeComponent();
      this.textBox.DataContext = this;
      this.buttonDown.DataContext = this;
      this.buttonUp.DataContext = this;

      // The arrow-key press look is held for 100 ms before ClickAnimationTimer_Elapsed releases
      // both buttons.
      this.clickAnimationTimer = new System.Timers.Timer(100);
      this.clickAnimationTimer.AutoReset = false;
      this.clickAnimationTimer.Elapsed += new ElapsedEventHandler(ClickAnimationTimer_Elapsed);

      // Without AutoReset, this fires once, 250 ms after the last accepted change, so fast
      // spinning raises SpinValueChanged one time only.
      this.valueChangedTimer = new System.Timers.Timer(250);
      this.valueChangedTimer.AutoReset = false;
      this.valueChangedTimer.Elapsed += new ElapsedEventHandler(ValueChangedTimer_Elapsed);
    }

    /// <summary>
    /// Gets or sets Value
    /// </summary>
    public int Value
    {
      get
      {
        return this.internalValue;
      }

      set
      {
        // A value outside MinValue to MaxValue is dropped, and the timer is not restarted.
        // Example: with the range 4 to 20 and an increment of 1, stepping up from 20 keeps 20.
        if ((this.MinValue <= value) && (this.MaxValue >= value))
        {
          this.internalValue = value;
          this.valueChangedTimer.Stop();
          this.valueChangedTimer.Start();
        }

        // This is raised even when the value was rejected, so the bound text falls back to the
        // kept value.
        this.OnPropertyChanged("Value");
        this.textBox.InvalidateProperty(TextBox.TextProperty);
      }
    }

    /// <summary>
    /// Gets or sets Increment
    /// </summary>
    public int Increment
    {
      get { return (int)GetValue(SpinControl.IncrementProperty); }

      set
      {
        SetValue(SpinControl.IncrementProperty, value);
        OnPropertyChanged("Increment");
      }
    }

    /// <summary>
    /// Gets or sets MinValue
    /// </summary>
    public int MinValue
    {
      get { return (int)GetValue(SpinControl.MinValueProperty); }

      set
      {
        SetValue(SpinControl.MinValueProperty, value);
        OnPropertyChanged("MinValue");
      }
    }

    /// <summary>
    /// Gets or sets MaxValue
    /// </summary>
    public int MaxValue
    {
      get { return (int)GetValue(SpinControl.MaxValueProperty); }

      set
      {
        SetValue(SpinControl.MaxValueProperty, value);
        OnPropertyChanged("MaxValue");
      }
    }

    /// <summary>
    /// Focuses Text Box
    /// </summary>
    /// <returns>True if succeeds</returns>
    public bool FocusText()
    {
      bool succeeded = this.textBox.Focus();
      this.textBox.SelectionStart = 0;
      this.textBox.SelectionLength = this.textBox.Text.Length;
      return succeeded;
    }

    /// <summary>
    /// OnPropertyChanged
    /// </summary>
    /// <param name="name">Property name</param>
    protected void OnPropertyChanged(string name)
    {
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }

    /// <summary>
    /// The value is written back through the CLR setter, so PropertyChanged also fires after a
    /// binding or style sets the property; equal values stop any recursion.
    /// </summary>
    private static void OnIncrementChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      ((SpinControl)obj).Increment = (int)args.NewValue;
    }

    private static void OnMaxValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      ((SpinControl)obj).MaxValue = (int)args.NewValue;
    }

    private static void OnMinValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      ((SpinControl)obj).MinValue = (int)args.NewValue;
    }

    private void ButtonUp_Click(object sender, RoutedEventArgs e)
    {
      // Focus returns to the text box because both buttons are not focusable.
      this.Value += this.Increment;
      this.textBox.SelectAll();
      this.textBox.Focus();
    }

    private void ButtonDown_Click(object sender, RoutedEventArgs e)
    {
      this.Value -= this.Increment;
      this.textBox.SelectAll();
      this.textBox.Focus();
    }

    /// <summary>
    /// Event handler for mouse down events on input element
    /// </summary>
    /// <param name="sender">Object that sent the event</param>
    /// <param name="e">Event arguments</param>
    private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The first click only selects all the text; handling the event stops the mouse from placing
      // the caret and clearing the selection.
      if (!this.textBox.IsKeyboardFocusWithin)
      {
        this.textBox.SelectAll();
        e.Handled = true;
        this.textBox.Focus();
      }
    }

    /// <summary>
    /// Event handler for key down events on input element
    /// </summary>
    /// <param name="sender">Object that sent the event</param>
    /// <param name="e">Event arguments</param>
    private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      switch (e.Key)
      {
        case Key.Up:

          // Button has no public setter for IsPressed, so it is set through reflection to show the
          // pressed look while the key is handled.
          typeof(Button).GetMethod("set_IsPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.buttonUp, new object[] { true });

          // Raising ClickEvent runs ButtonUp_Click as a mouse click would.
          this.buttonUp.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

          // Restarting the timer keeps the button pressed while the key repeats, and it is
          // released 100 ms after the last press.
          this.clickAnimationTimer.Stop();
          this.clickAnimationTimer.Start();
          e.Handled = true;
          break;

        case Key.Return:
          // A TwoWay binding on a TextBox updates its source when focus is lost by default, so
          // Return pushes the typed text into Value at once. The key is not handled, so it still
          // travels on.
          BindingExpression be = this.textBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
          if (be != null)
          {
            be.UpdateSource();
          }

          break;
        case Key.Down:

          typeof(Button).GetMethod("set_IsPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.buttonDown, new object[] { true });

          this.buttonDown.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

          this.clickAnimationTimer.Stop();
          this.clickAnimationTimer.Start();
          e.Handled = true;
          break;
      }
    }

    /// <summary>
    /// Handler for click animation timer elapsed event
    /// </summary>
    /// <param name="sender">Object that triggers the event</param>
    /// <param name="e">Event arguments</param>
    private void ClickAnimationTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      if (this.buttonDown != null)
      {
        // System.Timers.Timer raises Elapsed on a thread-pool thread, so the handler calls itself
        // again on the UI dispatcher before it touches the buttons.
        if (this.buttonDown.Dispatcher.CheckAccess())
        {
          typeof(Button).GetMethod("set_IsPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.buttonDown, new object[] { false });
          typeof(Button).GetMethod("set_IsPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.buttonUp, new object[] { false });
        }
        else
        {
          ElapsedEventHandler d = new ElapsedEventHandler(this.ClickAnimationTimer_Elapsed);
          this.buttonDown.Dispatcher.Invoke(d, new object[] { sender, e });
        }
      }
    }

    /// <summary>
    /// Handler for value changed timer elapsed event
    /// </summary>
    /// <param name="sender">Object that triggers the event</param>
    /// <param name="e">Event arguments</param>
    private void ValueChangedTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      if (this.textBox != null)
      {
        // SpinValueChanged is always raised on the UI thread, with the value current at that
        // moment.
        if (this.textBox.Dispatcher.CheckAccess())
        {
          if (this.SpinValueChanged != null)
          {
            this.SpinValueChanged(this.Value);
          }
        }
        else
        {
          ElapsedEventHandler d = new ElapsedEventHandler(this.ValueChangedTimer_Elapsed);
          this.textBox.Dispatcher.Invoke(d, new object[] { sender, e });
        }
      }
    }
  }
}
