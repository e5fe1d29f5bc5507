using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Defines an interface for Simulink simulink model actions.
    /// </summary>
    [ComVisible(true), Guid("F013D480-08C3-4dd0-B70D-F4A941777DBF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IModelActions
    {
        /// <summary>Sets the absolute path of the model.</summary>
        /// <param name="modelPath">The model path.</param>
        void SetModel(string modelPath, string modelType);

        /// <summary>Sets the absolute path of the model.</summary>
        /// <param name="modelPath">The model path.</param>
        void SetModel(string modelPath, string modelType, bool analyze);

        /// <summary>Clears the model configuration.</summary>
        void ClearModel();

        /// <summary>Replaces the model.</summary>
        void ReplaceModel(string newModelPath, string newModelType, bool analyze);

        /// <summary>
        /// Analyzes the model.
        /// </summary>
        bool AnalyzeModel();

        /// <summary>
        /// Analyzes the model.
        /// </summary>
        /// <param name="isPreparingBuildProcess">
        /// If analyzing is called for real build build preparation the check of cooking losses must not be done because
        /// this is already done before calling AnalyzeModel in the property PreGenerationActionDelegate or as last operation
        /// of external wiring UI build.
        /// </param>
        bool AnalyzeModel(bool isPreparingBuildProcess);
        
        /// <summary>
        /// Gets the reference to the model.
        /// </summary>
        string ReferencedModel
        {
            // ReferencedModel and RelativeModelPath have getters only; the model path is changed
            // only through SetModel or ReplaceModel.
            get;
        }

        /// <summary>
        /// Gets the relative model path.
        /// </summary>
        string RelativeModelPath
        {
            // This path is relative, in contrast to the absolute path that SetModel takes.
            get;
        }
        /// <summary>
        /// Shows the model part of the in/out port block which has the given id.
        /// Additionally the i/o library symbol of the port is highlighted in this case (set to hot-tracking state).
        /// </summary>
        /// <param name="blockId">GUID of the port block.</param>
        /// <returns>true if the port was shown, false if not.</returns>
        bool ShowModelPortBlock(string blockId);

        /// <summary>
        /// Gets the initialization command of the model.
        /// </summary>
        /// <returns>The initialization command.</returns>
        string GetModelInitializationCommand();

        /// <summary>
        /// Sets the initialization command of the model.
        /// </summary>
        /// <param name="initializationCommand">The initialization command.</param>
        void SetModelInitializationCommand(string initializationCommand);

        /// <summary>
        /// Gets the model generator.
        /// </summary>
        IModelGenerator Generator
        {
            // The generator works on the model set here, so calling it before SetModel leaves it
            // without a model to work on.
            get;
        }
    }
}
