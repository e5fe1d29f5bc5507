namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
  using System.Windows.Interop;

  /// <summary>
  /// HwndSource extension class. It allows to use keboard input within the current instance.
  /// </summary>
  /// <seealso cref="HwndSource" />
  /// <seealso cref="IKeyboardInputSink" />
  public class HwndSourceEx : HwndSource, IKeyboardInputSink
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="HwndSourceEx"/> class.
    /// </summary>
    /// <param name="parameters">The parameters.</param>
    public HwndSourceEx(HwndSourceParameters parameters) : base(parameters)
    {
    }

    /// <summary>
    /// Gets or sets the keyboard input site.
    /// </summary>
    public IKeyboardInputSite KeyboardInputSite { get; set; }
  }
}
