namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
  using System.Windows.Input;

  /// <summary>
  /// This class checks the keyboard input.
  /// </summary>
  public class KeyBoardHandler : IKeyBoard
  {
    /// <summary>
    /// Determines if the key is down.
    /// </summary>
    /// <param name="key">The <see cref="Key"/> to be verified if it is down.</param>
    /// <returns>Returns <c>true</c> if given key is down, <c>false</c> otherwise.</returns>
    public bool IsKeyDown(Key key)
    {
      // This reads the current state of the key, not queued input, so the result reflects the
      // moment of the call.
      return Keyboard.IsKeyDown(key);
    }
  }
}
