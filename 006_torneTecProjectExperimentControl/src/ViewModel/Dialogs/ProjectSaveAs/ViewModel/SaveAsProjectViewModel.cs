using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using torneTec.Common.FeatureManager;
using torneTec.Common.MessageHandler;
using torneTec.Common.Types;
using torneTec.Common.Types.Utilities;
using torneTec.ProjectExperimentControls.Helper;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.ViewModel.Dialogs.ProjectSaveAs.ViewModel
{
  /// <summary>
  /// Represents the view model for Save as project  dialog
  /// </summary>
  /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
  public class SaveAsProjectViewModel : INotifyPropertyChanged, IDataErrorInfo
  {
    /// <summary>
    /// Represents the method that will handle the error state changed.
    /// </summary>
    public delegate void ErrorStateChangedEventHandler();

    /// <summary>
    /// Occurs when state of error is changed.
    /// </summary>
    public event ErrorStateChangedEventHandler ErrorStateChanged;

    /// <summary>
    /// Item type written into the new item before it is used as a lookup key for the default
    /// experiment, and again when it is searched for after the reload.
    /// </summary>
    private const int ExperimentItemType = 14;
    /// <summary>
    /// Flag that marks the default-selected experiment; it is both set on the key item and passed
    /// as the lookup filter.
    /// </summary>
    private const int DefaultSelectedItemFlag = 32768;
    private const int ExperimentIdType = 12;
    private const int ProjectIdType = 6;
    private const int SelectedItemFlag = 16;

    private ObservableCollection<string> projectRoots;

    private IMessageHandler messageHandler;

    private IDSProject project;
    private IDSProjectManager6 projectManager;

    private IDSNavigatorItem7 projectNavigatorItem;

    private INavigatorTreeCallback treeCallBack;

    private string selectedRootDirectory;

    /// <summary>
    /// Validation rules are registered at construction, so Name and SelectedRootDirectory are
    /// validated through Validate from the first binding onward.
    /// </summary>
    public SaveAsProjectViewModel(IDSProject project)
    {
      this.project = project;
      projectNavigatorItem = this.project as IDSNavigatorItem7;
      DataErrorSupport = new DataErrorSupport(this);
      DataErrorSupport.AddValidationRule(() => Name, Validate);
      DataErrorSupport.AddValidationRule(() => SelectedRootDirectory, Validate);
    }

    #region Public Methods

    /// <summary>
    /// Loads view model.
    /// </summary>
    public void Load()
    {
      // Starts from the current project's display name, which CheckName rejects until either the
      // name or the root folder differs.
      Name = projectNavigatorItem?.DisplayName;
      FillRootDirs();
    }

    /// <summary>
    /// Manages the root dirs.
    /// </summary>
    /// <param name="ownerhandle">The ownerhandle handle.</param>
    public void ManageRootDirs(IntPtr ownerhandle)
    {
      if (ProjectManager != null)
      {
        ProjectManager.DisplayPropertyFrameModal(ownerhandle);

        //update Paths Combobox
        FillRootDirs();
      }
    }

    /// <summary>
    /// Two paths. In the same root folder the manager copies the project itself. In another root
    /// the project is saved and closed, its folder is copied on disk, the copy is reopened and
    /// renamed, and the default experiment selection is restored. COM, IO, access and path-format
    /// failures are shown as a message and not rethrown.
    /// </summary>
    public void CopyProject()
    {
      try
      {
        if (ProjectManager != null)
        {
          var oldName = projectNavigatorItem.DisplayName;

          // Plain string comparison, so a root that differs only in case or a trailing separator
          // takes the folder-copy path.
          if (SelectedRootDirectory == Path.GetDirectoryName(project.ProjectRoot))
          {
            ProjectManager.CopyProject(null, Name); // overload of CopyProject
          }
          else
          {
            // Captured before closing, because the reloaded copy is opened on this experiment.
            var lastExperiment = (project.GetActiveExperiment() as IDSNavigatorItem)?.DisplayName;

            // Saving first means the files on disk hold the current state before they are copied.
            ProjectManager.SaveProjectInteractive();
            var newProject = ProjectManager.GetActiveProject();

            var defaultExp = ProjectManager.NewItem() as IDSNavigatorItem7; //experiment

            var feature = ServiceAccess.GetService<IDSFeatureManager>();
            string defaultExpName = null;
            // The default experiment is only remembered when the name is unchanged; its name is
            // read now because the project is closed below.
            if (feature.IsFeatureEnabled("ProjectExperiment.NoExperiments") && oldName == Name && defaultExp != null)
            {
              defaultExp.Type = ExperimentItemType;
              defaultExp.Flags |= DefaultSelectedItemFlag;
              var defExp = newProject.GetItem(defaultExp, ExperimentIdType, DefaultSelectedItemFlag);
              if (defExp != null)
              {
                defaultExpName = defExp.DisplayName;
              }
            }

            // The project must be closed before its folder is copied and the copy is loaded as the
            // active project.
            ProjectManager.CloseProjectInteractive();

            // For example root C:\Work and name Beam give C:\Work\Beam as the target. CheckName
            // has already rejected a folder that exists there, and File.Copy below fails on any
            // existing file.
            var targetDir = Path.Combine(SelectedRootDirectory, Name);
            var sourceDir = project.ProjectRoot;
            if (Directory.Exists(sourceDir))
            {
              CopyDirectory(sourceDir, targetDir);
            }

            // The copied files still carry the old name, so the .CDP file is opened under oldName
            // and renamed only afterwards.
            ProjectManager.LoadExperimentFromURI(Path.Combine(targetDir, oldName + ".CDP"), lastExperiment);

            newProject = ProjectManager.GetActiveProject();
            if (newProject != null && oldName != Name)
            {
              ProjectManager.RenameProject(oldName, Name); // RenameProject is ok, because "new" Project is in Application
            }

            // defaultExp is reused as a lookup key with the remembered name, so the same
            // experiment is marked selected in the reopened copy.
            if (defaultExpName != null)
            {
              newProject = ProjectManager.GetActiveProject();
              defaultExp.Type = ExperimentItemType;
              defaultExp.DisplayName = defaultExpName;
              var item = newProject.GetItem(defaultExp, ProjectIdType, 0);
              if (item != null)
              {
                item.Flags |= SelectedItemFlag;
              }
            }
          }
        }
      }
      catch (COMException comEx)
      {
        ShowError(comEx.Message);
      }
      catch (IOException ex)
      {
        ShowError(ex.Message);
      }
      catch (UnauthorizedAccessException ex)
      {
        ShowError(ex.Message);
      }
      catch (NotSupportedException ex)
      {
        ShowError(ex.Message);
      }
    }

    /// <summary>
    /// Performs a value change in the textbox, so validation will be performe again
    /// </summary>
    /// <param name="parameter">Parameter will not be used</param>
    public void Refresh(object parameter = null)
    {
      // Setting an empty string and then the old value raises two change notifications, which
      // makes the bound text box validate again.
      var name = Name;
      Name = "";
      Name = name;
    }

    /// <summary>
    /// Validates the specified object instance.
    /// </summary>
    /// <param name="objectInstance">The object instance will not be used.</param>
    /// <param name="memberName">The memberName(Name,  SelecetedRootDirectory) to validate.</param>
    /// <returns>the error message</returns>
    public string Validate(object objectInstance = null, string memberName = "Name")
    {
      // Only Name and SelectedRootDirectory are handled; any other member name yields no error.
      if (memberName == "Name")
      {
        string errorMessage;
        if (!CheckName(out errorMessage))
        {
          NameError = errorMessage;
          return errorMessage;
        }

        NameError = string.Empty;
      }
      else if (memberName == "SelectedRootDirectory")
      {
        // Reads the field directly, so the check sees the value just assigned. RootPathError is
        // never cleared here, so it keeps its last message; IsValidRoot looks at the directory
        // itself instead.
        if (string.IsNullOrEmpty(selectedRootDirectory))
        {
          RootPathError = string.Format(Properties.Resource.RootEmptyError, Path.Combine(projectNavigatorItem.StoragePath, projectNavigatorItem.Name));
          return RootPathError;
        }
      }

      return string.Empty;
    }
    #endregion public methods

    #region Properties
    /// <summary>
    /// Gets a value indicating whether this object is valid.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this object is valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValid
    {
      get { return IsValidName && IsValidRoot; }
    }

    /// <summary>
    /// Gets a value indicating whether this the name is valid.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this the name is valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValidName
    {
      get { return string.IsNullOrEmpty(NameError); }
    }

    /// <summary>
    /// Gets a value indicating whether the root is valid.
    /// </summary>
    /// <value>
    ///   <c>true</c> if the root is valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValidRoot
    {
      // Depends only on the directory being non-empty, not on RootPathError.
      get { return !string.IsNullOrEmpty(SelectedRootDirectory); }
    }

    /// <summary>
    /// Checks the specified name to be saved as
    /// </summary>
    /// <param name="errorMessage">Error message if some problems will be found.</param>
    /// <returns>
    ///   <c>true</c> if name is valid, not empty and doesnt exists already in current projectRoot or if the name is not the same as current project</returns>
    public bool CheckName(out string errorMessage)
    {
      var check = !string.IsNullOrEmpty(Name);
      if (!check)
      {
        errorMessage = Properties.Resource.NameCannotBeEmpty;
      }
      else if (Name == projectNavigatorItem?.DisplayName && SelectedRootDirectory == Path.GetDirectoryName(project.ProjectRoot))
      {
        errorMessage = Properties.Resource.NameIsNotDifferent;
        check = false;
      }
      else
      {
        var exists = false;
        var isRootInProjectRootDirs = false;

        var projExp5 = ProjectManager as IDSPEProperties5;
        if (projExp5 != null)
        {
          // to avoid null exceptions, ProjectRootDirs must be tested
          foreach (string projRootDir in projExp5.ProjectRootDirs)
          {
            if (projRootDir == SelectedRootDirectory)
            {
              isRootInProjectRootDirs = true;
              break;
            }
          }
        }

        // Existing projects are listed only for registered roots; the parent folder added by
        // FillRootDirs is covered by the folder check below.
        if (isRootInProjectRootDirs)
        {
          var projects = ProjectManager.GetAllProjects(SelectedRootDirectory);
          foreach (IDSNavigatorItem5 proj in projects)
          {
            if (proj.DisplayName == Name)
            {
              exists = true;
              break;
            }
          }
        }

        if (exists)
        {
          errorMessage = Properties.Resource.ProjectAlreadyExists;
          check = false;
        }
        else
        {
          // check for an existing folder here to show the same error message like in combinations dialog (also in case that the ActiveConfigSet is loaded)
          bool existFolder;
          try
          {
            existFolder = Directory.Exists(Path.Combine(SelectedRootDirectory, Name));
          }
          catch (ArgumentException ex)
          {
            errorMessage = ex.Message;
            return false;
          }
          if (existFolder)
          {
            errorMessage = Properties.Resource.FolderAlreadyExists;
            check = false;
          }
          else
          {
            // The callback has the final say; its message being empty is the only sign that the
            // name is valid.
            TreeCallBack.CanSaveAsProject(project, Name, SelectedRootDirectory, out errorMessage);

            check = string.IsNullOrEmpty(errorMessage);
          }
        }
      }

      return check;
    }

    /// <summary>
    /// Gets or sets the error message of the project name.
    /// </summary>
    /// <value>
    /// The name error message.
    /// </value>
    public string NameError
    {
      get { return nameError; }
      set
      {
        nameError = value;
        OnPropertyChanged();
        OnPropertyChanged(nameof(IsValidName));
        OnPropertyChanged(nameof(IsValid));
        // Raised after the property notifications, so handlers see the updated IsValid values.
        ErrorStateChanged?.Invoke();
      }
    }
    private string nameError;

    /// <summary>
    /// Gets or sets the root path message.
    /// </summary>
    /// <value>
    /// The root path.
    /// </value>
    public string RootPathError
    {
      get { return rootPathError; }
      set
      {
        rootPathError = value;
        OnPropertyChanged();
        OnPropertyChanged(nameof(IsValidRoot));
        ErrorStateChanged?.Invoke();
      }
    }
    private string rootPathError;

    /// <summary>
    /// Gets or sets the name of the project.
    /// </summary>
    /// <value>
    /// The name of the project.
    /// </value>
    public string Name
    {
      get { return projectName; }
      set
      {
        projectName = value;
        OnPropertyChanged();
        OnPropertyChanged(nameof(IsValidName));
        OnPropertyChanged(nameof(IsValid));
      }
    }
    private string projectName;

    /// <summary>
    /// Gets or sets the project roots.
    /// </summary>
    /// <value>
    /// The project roots.
    /// </value>
    public ObservableCollection<string> ProjectRoots
    {
      get { return projectRoots; }
      set
      {
        projectRoots = value;
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets the data error support object.
    /// </summary>
    /// <value>
    /// The data error support.
    /// </value>
    private DataErrorSupport DataErrorSupport { get; }

    /// <summary>
    /// Gets an error message indicating what is wrong with this object.
    /// </summary>
    /// <returns>
    /// The error message, or an empty string ("") if there is no error.
    /// </returns>
    string IDataErrorInfo.Error
    {
      get
      {
        return DataErrorSupport != null
                 ? DataErrorSupport.Error
                 : string.Empty;
      }
    }

    /// <summary>
    /// Gets the error message (<see cref="IDataErrorInfo.Error" />) for the property with the given name.
    /// </summary>
    /// <returns>
    /// The error message for the property. The default is an empty string ("").
    /// </returns>
    /// <param name="memberName"> The name of the property whose error message to get.</param>
    string IDataErrorInfo.this[string memberName]
    {
      get
      {
        return DataErrorSupport != null
                 ? DataErrorSupport[memberName]
                 : string.Empty;
      }
    }

    /// <summary>
    /// Gets or sets the selected root directory.
    /// </summary>
    /// <value>
    /// The selected root directory.
    /// </value>
    public string SelectedRootDirectory
    {
      get { return selectedRootDirectory; }
      set
      {
        selectedRootDirectory = value;
        OnPropertyChanged();
        // Changing the root can make a name valid or invalid (same name in the same folder), so
        // Name is revalidated.
        Refresh();
        OnPropertyChanged(nameof(IsValid));
      }
    }

    /// <summary>
    /// Gets or sets the tree callback.
    /// </summary>
    /// <value>
    /// The tree call back.
    /// </value>
    public INavigatorTreeCallback TreeCallBack
    {
      get
      {
        if (treeCallBack == null)
        {
          // Resolved lazily on first use, so a test or caller can assign its own callback before
          // then.
          treeCallBack = ProjectExperimentControl.Instance.GetCallback();
        }

        return treeCallBack;
      }
      set
      {
        treeCallBack = value;
      }
    }

    /// <summary>
    /// Gets or sets the MessageHandler.
    /// </summary>
    /// <value>
    /// The message handler.
    /// </value>
    public IMessageHandler MessageHandler
    {
      get
      {
        if (messageHandler == null)
        {
          messageHandler = MessageHandlerFactory.CreateMessageHandler(MessageHandlerType.DirectionalWithGui, AppId.PE, Properties.Resource.ProjectManager);
        }

        return messageHandler;
      }
      set
      {
        messageHandler = value;
      }
    }

    /// <summary>
    /// Gets or sets the project.
    /// </summary>
    /// <value>
    /// The project.
    /// </value>
    public IDSProjectManager6 ProjectManager
    {
      get
      {
        if (projectManager == null)
        {
          // Null when the registered manager does not implement IDSProjectManager6; callers check
          // for null.
          projectManager = ServiceAccess.GetService<IDSProjectManager>() as IDSProjectManager6;
        }

        return projectManager;
      }
      set
      {
        projectManager = value;
      }
    }

    #endregion Properties

    #region Private methods

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises this object's PropertyChanged event.
    /// </summary>
    /// <param name="propertyName">The property that has a new value.</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Copies the content of source and target directory
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="target">The target.</param>
    private static void CopyDirectory(string source, string target)
    {
      var stack = new System.Collections.Generic.Stack<Folders>();
      stack.Push(new Folders(source, target));

      while (stack.Count > 0)
      {
        var folders = stack.Pop();
        Directory.CreateDirectory(folders.Target);
        foreach (var file in Directory.GetFiles(folders.Source, "*.*"))
        {
          File.Copy(file, Path.Combine(folders.Target, Path.GetFileName(file)));
        }

        foreach (var folder in Directory.GetDirectories(folders.Source))
        {
          var dir = Path.GetFileName(folder);

          // Path.GetFileName returns null only for a null path; the check skips that case.
          if (dir != null)
          {
            stack.Push(new Folders(folder, Path.Combine(folders.Target, dir)));
          }
        }
      }
    }

    /// <summary>
    /// Shows an error message for a failed save as operation.
    /// </summary>
    /// <param name="exceptionMessage">The message of the exception.</param>
    private void ShowError(string exceptionMessage)
    {
      var idsMessage = MessageHandler.SubmitMessage(new IDS_PROJECTSAVEASFAILED(exceptionMessage), null, null);
      MessageHandler.DisplayMessages(IntPtr.Zero, idsMessage, null, null);
    }

    /// <summary>
    /// Fills the project roots comboBox with content.
    /// </summary>
    private void FillRootDirs()
    {
      // Registered roots come first; the current project's parent folder is appended if it is
      // missing, so the original location can always be chosen.
      var projectRoots = new ObservableCollection<string>();
      var persistency5 = ProjectManager as IDSPEProperties5;

      var path = Path.GetDirectoryName(project.ProjectRoot);

      if (persistency5 != null)
      {
        foreach (string projectRootDir in persistency5.ProjectRootDirs)
        {
          projectRoots.Add(projectRootDir);
        }
      }

      if (!string.IsNullOrEmpty(path))
      {
        if (!projectRoots.Contains(path))
        {
          projectRoots.Add(path);
        }
      }

      ProjectRoots = projectRoots;

      if (!string.IsNullOrEmpty(path))
      {
        // Assigning the root triggers Refresh, so the name is validated against the preselected
        // folder.
        SelectedRootDirectory = path;
        OnPropertyChanged(nameof(IsValidRoot));
      }
    }

    #endregion Private methods
  }
}
