using System.Windows;
using System.Windows.Forms;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <summary>
    /// Base for frame controls; subclasses override only the states they support.
    /// </summary>
    public abstract class FrameControlWrapper
    {
        private bool _enabled; 

        #region Methods to implement

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsChecked
        {
            get
            {
                // By default a control is never checked and setting the value is ignored, so
                // subclasses must override both accessors to support a checked state.
                return false;
            }
            set
            {

            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsEnabled
        {
            get
            {
                // Starts as false, so a new wrapper reports disabled until IsEnabled is set.
                return _enabled;
            }

            set
            {
                _enabled = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsValid
        {
            get
            {
                // Every wrapper counts as valid unless a subclass overrides this.
                return true;
            }
        }

        #endregion 

        #region Constructors 

        public FrameControlWrapper()
        {
        }

        #endregion
    }
}
