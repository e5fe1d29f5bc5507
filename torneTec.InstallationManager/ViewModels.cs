using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace torneTec.InstallationManager.ViewModels
{
    /// <summary>
    /// A named switch shown as a check box, e.g. the visibility of a column.
    /// </summary>
    public class BoolPropertyViewModel : INotifyPropertyChanged
    {
        private bool value;

        public BoolPropertyViewModel(string name, bool value, string displayName)
        {
            Name = name;
            this.value = value;
            DisplayName = displayName;
        }

        public string Name { get; }

        public string DisplayName { get; }

        public bool Value
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    OnPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace torneTec.InstallationManager.Types
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A view model the shell shows as one visual unit (a tab or a page of a scenario).
    /// </summary>
    public abstract class VisualUnitViewModel : INotifyPropertyChanged
    {
        public abstract string DisplayName { get; }

        public abstract string Description { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
