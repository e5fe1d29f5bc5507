///  
/// @file   ExperimentViewModel.cs
///  
/// @brief  experiment view model
///  

using torneTec.ProjectExperimentControls.Interfaces;

namespace torneTec.ProjectExperimentControls.ViewModel
{
    /// @brief experiment view model. 
    public class ExperimentViewModel : NavigatorRootItemViewModel
    {
        /// @brief Construct the expriment view model object.
        /// @param experimentInterface expriment interface
        /// @param parent parent navigator item base view model.
        public ExperimentViewModel(IExperiment experimentInterface,NavigatorItemBaseViewModel parent) : base (experimentInterface, parent)
        {
            // The same interface is also passed to the base constructor; this keeps it typed as
            // IExperiment for callers that need experiment-specific members.
            ExperimentSourceInterface = experimentInterface;
        }

        /// @brief Gets the experiment source interface property
        public IExperiment ExperimentSourceInterface 
        {
            get; private set;
        }
    }
}
