using torneTec.ProjectExperimentControls.Interfaces;

namespace torneTec.ProjectExperimentControls.ViewModel
{
    /// <summary>
    /// Class to manage the MVC project model in a view.
    /// </summary>
    public class ProjectViewModel : NavigatorRootItemViewModel
    {
        #region Constructors

        /// <summary>
        /// The model constructor.
        /// </summary>
        /// <param name="projectInterface">The IProject interface.</param>
        public ProjectViewModel(IProject projectInterface)
            : base(projectInterface, null)
        {
        }

        #endregion Constructors
    }
}
