using torneTec.ProjectExperimentControls.Interfaces;
using torneTec.ProjectExperimentControls.ViewModel.Behavior;

namespace torneTec.ProjectExperimentControls.ViewModel
{
    using System.Windows;

    /// <summary>
    /// Class to present the root item for instance project, experiment, simulation or params group in the view (MVC).
    /// </summary>
    public class NavigatorRootItemViewModel : NavigatorItemBaseViewModel
    {
        #region Constructors

        /// <summary>
        /// The NavigatorItemViewModel constructor.
        /// </summary>
        /// <param name="rootItemInterface">The INavigatorRootItem interface.</param>
        /// <param name="parent">The parent.</param>
        public NavigatorRootItemViewModel(INavigatorRootItem rootItemInterface, NavigatorItemBaseViewModel parent)
            : base(rootItemInterface, parent)
        {
            // The root interface is kept separately from SourceInterface so the INavigatorRootItem
            // members can be used without a cast.
            RootItemSourceInterface = rootItemInterface;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the source interface.
        /// </summary>
        public INavigatorRootItem RootItemSourceInterface { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Uninitializes the instance.
        /// </summary>
        public override void Uninitialize()
        {
            // The root reference is cleared before the base cleanup, which removes the handlers
            // and clears SourceInterface and the children.
            RootItemSourceInterface = null;
            base.Uninitialize();
        }

        #endregion Methods
    }
}
