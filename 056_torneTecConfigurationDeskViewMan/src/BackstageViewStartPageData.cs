/*
 * Holds the shared state behind the start page and the backstage views. Initialize builds it by
 * looking up the settings reader and writer, the project manager, the application manager, the
 * help manager and the idle-processing source through a ServiceProvider, then subscribes itself to
 * the project manager's COM connection points. Callbacks from those connection points rebuild
 * RecentProjectExperimentCollection or raise PropertyChanged so bound views refresh, and
 * ProjectActionFinished may close the start page once a project opens. Page settings are kept
 * under the StartPage section. Uninitialize notifies listeners, removes the COM subscriptions and
 * clears the static instance, so Instance is null until Initialize runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Controls;
using torneTec.Common.Configuration;
using torneTec.Common.DataTypes;
using torneTec.Common.FrameComponent;
using torneTec.Common.HelpAccess;
using torneTec.Common.IdleProcessing;
using torneTec.Common.ServiceProvider;
using torneTec.ProjectApplicationLib;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ConfigurationDesk.ViewManager
{
	/// <summary>
	/// Implements the COM event sink interfaces so that this single object can be passed to both
	/// connection points in Advise. It also implements INotifyPropertyChanged so views can bind to
	/// its properties.
	/// </summary>
	public class BackstageViewStartPageData : IDSRecentListEvents, IDSProjectManagerEvents4, IDSProjectManagerEvents3, IDSProjectManagerEvents2, IDSProjectManagerEvents, INotifyPropertyChanged, IIdleProcessingEvents
	{
		public event RecentProjectExperimentChangedHandler RecentProjectExperimentChanged;

		public event RecentProjectExperimentSortingResetHandler RecentProjectExperimentSortingReset;

		public event RecentProjectExperimentSortingChangedHandler RecentProjectExperimentSortingChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		public event UninitializeObjectHandler UninitializeObject;

		public BackstageViewStartPageData()
		{
			this.RecentProjectExperimentCollection = new RecentProjectExperimentCollection();
		}

		/// <summary>
		/// Returns the object built by the most recent Initialize. It is null before Initialize and
		/// after Uninitialize, and callers such as the page manager dereference it without
		/// checking.
		/// </summary>
		public static BackstageViewStartPageData Instance
		{
			get
			{
				return BackstageViewStartPageData.instance;
			}
		}

		/// <summary>
		/// Set to true at the start of InternalInitialize and cleared by each missing service or
		/// failed connection. A missing application manager or idle source does not clear it.
		/// </summary>
		public bool IsInitialized { get; private set; }

		public IFrameComponentSite ComponentSite { get; private set; }

		public IDSProjectManager6 ProjectManager { get; private set; }

		public IDSApplicationManager ApplicationManager { get; private set; }

		public IHelpManager HelpManager { get; private set; }

		public bool ShowPageAtStartup
		{
			get
			{
				// Defaults to true when no settings reader was found. A stored 0 means false and
				// any other number means true; an absent key reads as 1.
				bool result = true;
				if (this.readSettings != null)
				{
					result = (this.readSettings.ReadInt32("StartPage", "ShowPageAtStartup", 1) != 0);
				}
				return result;
			}
			set
			{
				// Without a settings writer the new value is dropped and nothing is stored.
				if (this.writeSettings != null)
				{
					this.writeSettings.WriteInt32("StartPage", "ShowPageAtStartup", value ? 1 : 0);
					return;
				}
			}
		}

		public bool ClosePageAfterProjectLoad
		{
			get
			{
				// Read by ProjectActionFinished, and stored the same way as ShowPageAtStartup.
				bool result = true;
				if (this.readSettings != null)
				{
					result = (this.readSettings.ReadInt32("StartPage", "ClosePageAfterProjectLoad", 1) != 0);
				}
				return result;
			}
			set
			{
				if (this.writeSettings != null)
				{
					this.writeSettings.WriteInt32("StartPage", "ClosePageAfterProjectLoad", value ? 1 : 0);
					return;
				}
			}
		}

		/// <summary>
		/// Returns the first project root directory when the project manager also implements
		/// IDSPEProperties5 and reports a root list; otherwise it returns an empty string.
		/// ProjectRootUpdated raises PropertyChanged for this property.
		/// </summary>
		public string ActiveProjectRoot
		{
			get
			{
				string result = string.Empty;
				if (this.ProjectManager != null)
				{
					IDSPEProperties5 idspeproperties = this.ProjectManager as IDSPEProperties5;
					if (idspeproperties != null && idspeproperties.ProjectRootDirs != null)
					{
						result = idspeproperties.ProjectRootDirs.Item(0);
					}
				}
				return result;
			}
		}

		public string DBPath
		{
			get
			{
				string text = string.Empty;
				if (this.ProjectManager != null && this.ProjectManager as IDSPEProperties5 != null)
				{
					return text;
				}
				return text;
			}
		}

		public string DBPort
		{
			get
			{
				string text = string.Empty;
				if (this.ProjectManager != null && this.ProjectManager as IDSPEProperties5 != null)
				{
					return text;
				}
				return text;
			}
		}

		public string DBWorkFolder
		{
			get
			{
				string text = string.Empty;
				if (this.ProjectManager != null && this.ProjectManager as IDSPEProperties5 != null)
				{
					return text;
				}
				return text;
			}
		}

		/// <summary>
		/// True only when a project manager was found and it returns an active project.
		/// ExecuteProjectApplicationCommand relies on this before loading a recent project.
		/// </summary>
		public bool IsActiveProjectAvailable
		{
			get
			{
				bool result = false;
				if (this.ProjectManager != null)
				{
					result = (this.ProjectManager.GetActiveProject() != null);
				}
				return result;
			}
		}

		public RecentProjectExperimentCollection RecentProjectExperimentCollection { get; private set; }

		/// <summary>
		/// Both accessors go straight to ProjectManager, so a project manager must have been found.
		/// Setting a new size rebuilds the collection at once, so it is trimmed or extended to
		/// match.
		/// </summary>
		public int RecentProjectExperimentCollectionSize
		{
			get
			{
				return this.ProjectManager.RecentExperimentListSize;
			}
			set
			{
				this.ProjectManager.RecentExperimentListSize = value;
				this.UpdateRecentProjectExperiment();
			}
		}

		/// <summary>
		/// Order matters. UninitializeObject handlers run while the instance and its subscriptions
		/// are still live, then the subscriptions are removed, and only then is the static
		/// reference cleared.
		/// </summary>
		public static void Uninitialize()
		{
			if (BackstageViewStartPageData.instance.UninitializeObject != null)
			{
				BackstageViewStartPageData.instance.UninitializeObject(BackstageViewStartPageData.instance, new EventArgs());
			}
			BackstageViewStartPageData.instance.Unadvise();
			BackstageViewStartPageData.instance = null;
		}

		/// <summary>
		/// Creates a new instance and stores the site before InternalInitialize runs, so the
		/// service lookups and subscriptions belong to that new instance.
		/// </summary>
		public static void Initialize(IFrameComponentSite componentSite)
		{
			BackstageViewStartPageData.instance = new BackstageViewStartPageData();
			BackstageViewStartPageData.instance.ComponentSite = componentSite;
			BackstageViewStartPageData.instance.InternalInitialize();
		}

		/// <summary>
		/// Only relays the request to subscribers; this class does not sort anything itself.
		/// </summary>
		public void FireRecentProjectExperimentSortingReset(object sender)
		{
			if (this.RecentProjectExperimentSortingReset != null)
			{
				this.RecentProjectExperimentSortingReset(sender, EventArgs.Empty);
			}
		}

		public void FireRecentProjectExperimentSortingChanged(object sender, DataGridColumnEventArgs e)
		{
			if (this.RecentProjectExperimentSortingChanged != null)
			{
				this.RecentProjectExperimentSortingChanged(sender, e);
			}
		}

		/// <summary>
		/// Reached through the recent-list connection point and from UpdateAll. Subscribers are
		/// notified before the rebuild, so a handler that reads the collection still sees the
		/// previous contents.
		/// </summary>
		public void RecentListChanged()
		{
			if (this.RecentProjectExperimentChanged != null)
			{
				this.RecentProjectExperimentChanged(this, EventArgs.Empty);
			}
			this.UpdateRecentProjectExperiment();
		}

		/// <summary>
		/// This handler and the other empty members through ProjectUpdating satisfy the event
		/// interfaces and do nothing.
		/// </summary>
		public void ActiveProjectBackedUp(string fullArchivePath)
		{
		}

		public void ActiveProjectBackingUp(string fullArchivePath)
		{
		}

		public int ExperimentActionFinished(IDSExperiment experiment, UpdateReason reason, int turn)
		{
			return turn;
		}

		public void ExperimentUpdated(IDSExperiment experiment, UpdateReason reason)
		{
		}

		public void ExperimentUpdating(IDSExperiment experiment, UpdateReason reason)
		{
		}

		public void GainFocus(NavigatorItems selectedItems, int cookie)
		{
		}

		public void ItemAdded(IDSNavigatorItem item)
		{
		}

		public void ItemAdding(IDSNavigatorItem item, ItemScope scopeAddingInto)
		{
		}

		public void ItemRemoved(IDSNavigatorItem item, ItemScope scopeRemovedFrom, int filleWillBeDeleted)
		{
		}

		public void ItemRemoving(IDSNavigatorItem item, int filleWillBeDeleted)
		{
		}

		public void ItemUpdated(IDSNavigatorItem item, UpdateReason reason)
		{
		}

		public void ItemUpdating(IDSNavigatorItem item, UpdateReason reason)
		{
		}

		public void LoseFocus(NavigatorItems selectedItems, int cookie)
		{
		}

		/// <summary>
		/// Closes the start page only on turn 1 of an open or add-information action, and only
		/// while ClosePageAfterProjectLoad is set. For example, updOpen with turn 1 closes it,
		/// while turn 2 of the same action leaves it open. The method returns 0 in every case.
		/// </summary>
		public int ProjectActionFinished(IDSProject project, UpdateReason reason, int turn)
		{
			if (UpdateReason.updAddInformation == reason || reason == UpdateReason.updOpen)
			{
				if (turn == 1 && this.ClosePageAfterProjectLoad)
				{
					StartPageManager.CloseStartPage();
				}
			}
			return 0;
		}

		public void ProjectOpenedFromBackup(IDSProject project, string fullArchivePath)
		{
		}

		public void ProjectOpeningFromBackup(string projectName, string fullArchivePath)
		{
		}

		public void ProjectRootUpdated()
		{
			this.OnPropertyChanged("ActiveProjectRoot");
		}

		public void ProjectRootUpdating()
		{
		}

		public void ProjectUpdated(IDSProject project, UpdateReason reason)
		{
		}

		public void ProjectUpdating(IDSProject project, UpdateReason reason)
		{
		}

		/// <summary>
		/// An exact int is stored as a 32-bit integer and every other value as its ToString text. A
		/// null value cannot be handled because GetType is called on it. Nothing is stored when no
		/// settings writer was found.
		/// </summary>
		public void WriteSetting(string section, string name, object value)
		{
			if (this.writeSettings != null)
			{
				if (value.GetType() == typeof(int))
				{
					this.writeSettings.WriteInt32(section, name, (int)value);
					return;
				}
				this.writeSettings.WriteString(section, name, value.ToString());
			}
		}

		/// <summary>
		/// Returns defaultValue when there is no reader or the key is unset. Otherwise the stored
		/// type chooses the read: for Int32 the default is cast to int, and for String the default
		/// is converted with ToString, so the default must suit the stored type. For example,
		/// ("StartPage", "ShowPageAtStartup", 1) with a stored Int32 0 returns a boxed 0.
		/// </summary>
		public object ReadSetting(string section, string name, object defaultValue)
		{
			object result = defaultValue;
			if (this.readSettings != null)
			{
				if (this.readSettings.IsSet(section, name))
				{
					SettingsValueType valueType = this.readSettings.GetValueType(section, name);
					if (valueType != SettingsValueType.Ldt_Int32)
					{
						if (valueType != SettingsValueType.Ldt_String)
						{
							// Stored types other than Int32 and String throw instead of falling
							// back to the default.
							throw new NotImplementedException();
						}
						result = this.readSettings.ReadString(section, name, defaultValue.ToString());
					}
					else
					{
						result = this.readSettings.ReadInt32(section, name, (int)defaultValue);
					}
				}
			}
			return result;
		}

		public bool DoIdleWork(int countIdleLoops)
		{
			return false;
		}

		/// <summary>
		/// Used once startup completes. Raises PropertyChanged for every public property, then
		/// notifies recent-list listeners and rebuilds the collection.
		/// </summary>
		internal void UpdateAll()
		{
			this.UpdateProperties(UpdatePropertiesType.All);
			this.RecentListChanged();
		}

		/// <summary>
		/// ProjectLocal and ProjectDatabase raise PropertyChanged for the names in the matching
		/// static arrays. Any other value, including All, raises it once for each public property
		/// found by reflection on the runtime type.
		/// </summary>
		internal void UpdateProperties(UpdatePropertiesType type = UpdatePropertiesType.All)
		{
			switch (type)
			{
			case UpdatePropertiesType.ProjectLocal:
				foreach (string propertyName in BackstageViewStartPageData.ProjectLocalProperties)
				{
					this.OnPropertyChanged(propertyName);
				}
				return;
			case UpdatePropertiesType.ProjectDatabase:
				foreach (string propertyName in BackstageViewStartPageData.ProjectDatabaseProperties)
				{
					this.OnPropertyChanged(propertyName);
				}
				return;
			default:
				foreach (PropertyInfo propertyInfo in base.GetType().GetProperties())
				{
					this.OnPropertyChanged(propertyInfo.Name);
				}
				return;
			}
		}

		/// <summary>
		/// Looks up each service in a fixed order. A missing one is reported through
		/// BackstageWrapper.SubmitMessage and clears IsInitialized, but the method keeps going so
		/// later services are still found.
		/// </summary>
		private void InternalInitialize()
		{
			ServiceProvider serviceProvider = new ServiceProvider();
			this.IsInitialized = true;
			// Each service is requested by the COM GUID of its interface.
			object service = serviceProvider.GetService(typeof(IReadSettings).GUID);
			if (service != null)
			{
				this.readSettings = (service as IReadSettings);
			}
			else
			{
				BackstageWrapper.SubmitMessage("ReadSettingsMissing", "", null);
				this.IsInitialized = false;
			}
			service = serviceProvider.GetService(typeof(IWriteSettings).GUID);
			if (service != null)
			{
				this.writeSettings = (service as IWriteSettings);
			}
			else
			{
				BackstageWrapper.SubmitMessage("WriteSettingsMissing", "", null);
				this.IsInitialized = false;
			}
			service = serviceProvider.GetService(typeof(torneTec.ProjectExperimentInternalLib5.IDSProjectManager).GUID);
			if (service != null)
			{
				// If the object lacks IDSProjectManager6, the cast yields null and the
				// connection-point branch below reports the project manager as missing.
				this.ProjectManager = (service as IDSProjectManager6);
				try
				{
					IConnectionPointContainer connectionPointContainer = this.ProjectManager as IConnectionPointContainer;
					if (connectionPointContainer != null)
					{
						Guid guid = typeof(IDSRecentListEvents).GUID;
						// A lookup that finds no connection point throws COMException, which is
						// caught below. Advise then subscribes only to the points that are not
						// null.
						connectionPointContainer.FindConnectionPoint(ref guid, out this.recentProjectExperimentConnectionPoint);
						guid = typeof(IDSProjectManagerEvents).GUID;
						connectionPointContainer.FindConnectionPoint(ref guid, out this.projectManagerConnectionPoint);
						this.Advise();
					}
					else
					{
						BackstageWrapper.SubmitMessage("ProjectManagerMissing", "", null);
						this.IsInitialized = false;
					}
				}
				catch (COMException ex)
				{
					BackstageWrapper.SubmitMessage("ErrorInitializeStartPage", "ErrorInitializeStartPage", ex.Message);
					this.IsInitialized = false;
				}
			}
			else
			{
				BackstageWrapper.SubmitMessage("ProjectManagerMissing", "", null);
				this.IsInitialized = false;
			}
			// A failure here is reported but does not clear IsInitialized.
			this.InitializeApplicationManager();
			service = serviceProvider.GetService(typeof(IHelpManager).GUID);
			if (service != null)
			{
				this.HelpManager = (service as IHelpManager);
			}
			else
			{
				BackstageWrapper.SubmitMessage("HelpManagerMissing", "", null);
				this.IsInitialized = false;
			}
			// The idle source is optional: when it is absent nothing is reported and IsInitialized
			// is unchanged. The returned cookie is kept so Unadvise can use it.
			service = serviceProvider.GetService(typeof(IIdleProcessingEventSource).GUID);
			if (service != null)
			{
				this.idleProcessingEventSource = (service as IIdleProcessingEventSource);
				if (this.idleProcessingEventSource != null)
				{
					this.idleProcessingEventSourceCookie = this.idleProcessingEventSource.AdviseIdleProcessingEvents(this);
				}
			}
		}

		/// <summary>
		/// Queries the application manager's IUnknown for the _ProjectApplication interface. The
		/// extra reference taken by GetIUnknownForObject is released once the typed wrapper exists.
		/// </summary>
		private void InitializeApplicationManager()
		{
			object service = new ServiceProvider().GetService(typeof(IDSApplicationManager).GUID);
			if (service != null)
			{
				this.ApplicationManager = (service as IDSApplicationManager);
				try
				{
					if (this.ApplicationManager != null)
					{
						IntPtr iunknownForObject = Marshal.GetIUnknownForObject(this.ApplicationManager);
						object typedObjectForIUnknown = Marshal.GetTypedObjectForIUnknown(iunknownForObject, typeof(_ProjectApplication));
						this.projectApplication = (_ProjectApplication)typedObjectForIUnknown;
						Marshal.Release(iunknownForObject);
					}
				}
				catch (COMException)
				{
					BackstageWrapper.SubmitMessage("ErrorApplicationManagerConnection", "", null);
				}
			}
			else
			{
				BackstageWrapper.SubmitMessage("ErrorApplicationManagerConnection", "", null);
			}
		}

		/// <summary>
		/// A subscription is removed only when both its connection point and a nonzero cookie
		/// exist, so one that never succeeded is skipped. The cleared fields make a second call do
		/// nothing for those two points.
		/// </summary>
		private void Unadvise()
		{
			if (this.recentProjectExperimentConnectionPoint != null && this.recentProjectExperimentConnectionPointCookie != 0)
			{
				this.recentProjectExperimentConnectionPoint.Unadvise(this.recentProjectExperimentConnectionPointCookie);
				this.recentProjectExperimentConnectionPoint = null;
				this.recentProjectExperimentConnectionPointCookie = 0;
			}
			if (this.projectManagerConnectionPoint != null && this.projectManagerConnectionPointCookie != 0)
			{
				this.projectManagerConnectionPoint.Unadvise(this.projectManagerConnectionPointCookie);
				this.projectManagerConnectionPoint = null;
				this.projectManagerConnectionPointCookie = 0;
			}
			if (this.idleProcessingEventSource != null && this.idleProcessingEventSourceCookie != 0)
			{
				this.idleProcessingEventSource.UnadviseIdleProcessingEvents(this.idleProcessingEventSourceCookie);
			}
		}

		/// <summary>
		/// Stores the cookie that each Advise call returns, because Unadvise needs it to
		/// unsubscribe.
		/// </summary>
		private void Advise()
		{
			if (this.recentProjectExperimentConnectionPoint != null)
			{
				this.recentProjectExperimentConnectionPoint.Advise(this, out this.recentProjectExperimentConnectionPointCookie);
			}
			if (this.projectManagerConnectionPoint != null)
			{
				this.projectManagerConnectionPoint.Advise(this, out this.projectManagerConnectionPointCookie);
			}
		}

		/// <summary>
		/// Rebuilds the collection from three parallel string lists: the nth path is paired with
		/// the nth saved date and the nth opened date by moving two enumerators in step with the
		/// path loop. With no project manager, the collection is simply left empty.
		/// </summary>
		private void UpdateRecentProjectExperiment()
		{
			this.RecentProjectExperimentCollection.Clear();
			if (this.ProjectManager != null)
			{
				IStrings recentExperiments = this.ProjectManager.RecentExperiments;
				IStrings recentExperimentsSavedDates = this.ProjectManager.RecentExperimentsSavedDates;
				IStrings recentExperimentsOpenDates = this.ProjectManager.RecentExperimentsOpenDates;
				int index = 0;
				IEnumerator savedDatesEnumerator = recentExperimentsSavedDates.GetEnumerator();
				savedDatesEnumerator.Reset();
				// Both date enumerators are moved onto their first item before the loop, so
				// Current matches path 0.
				savedDatesEnumerator.MoveNext();
				IEnumerator openDatesEnumerator = recentExperimentsOpenDates.GetEnumerator();
				openDatesEnumerator.Reset();
				openDatesEnumerator.MoveNext();
				foreach (string path in recentExperiments)
				{
					this.RecentProjectExperimentCollection.Add(new RecentProjectExperiment(path, index, (string)savedDatesEnumerator.Current, (string)openDatesEnumerator.Current));
					index++;
					savedDatesEnumerator.MoveNext();
					openDatesEnumerator.MoveNext();
					// The limit is checked after adding. With a size of 4 and six paths, entries 0
					// to 3 are added; a size of 0 or less still yields one entry when any path
					// exists.
					if (index >= this.RecentProjectExperimentCollectionSize)
					{
						break;
					}
				}
			}
		}

		private void OnPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}

		private void LoadDllsInBackground()
		{
			try
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				if (null != executingAssembly)
				{
					string directoryName = Path.GetDirectoryName(executingAssembly.Location);
					Assembly dmCoreAssembly = Assembly.LoadFile(Path.Combine(directoryName, "DMCore.dll"));
					Assembly projectConnectionAssembly = Assembly.LoadFile(Path.Combine(directoryName, "XDeskDMProjectConnection.dll"));
					Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();
					Stack<Assembly> stack = new Stack<Assembly>();
					stack.Push(dmCoreAssembly);
					stack.Push(projectConnectionAssembly);
					while (stack.Count > 0)
					{
						Assembly referencingAssembly = stack.Pop();
						foreach (AssemblyName assemblyName in referencingAssembly.GetReferencedAssemblies())
						{
							if (!loadedAssemblies.ContainsKey(assemblyName.FullName))
							{
								Assembly referencedAssembly = Assembly.Load(assemblyName);
								loadedAssemblies.Add(assemblyName.FullName, referencedAssembly);
								stack.Push(referencedAssembly);
							}
						}
					}
				}
			}
			catch (FileNotFoundException)
			{
			}
			catch (FileLoadException)
			{
			}
			catch (TargetInvocationException)
			{
			}
		}

		private const string StartPageSection = "StartPage";

		private const string ShowPageAtStartupSectionName = "ShowPageAtStartup";

		private const string ClosePageAfterProjectLoadSectionName = "ClosePageAfterProjectLoad";

		/// <summary>
		/// Null when the settings service was not found; the settings accessors then return their
		/// defaults and write nothing.
		/// </summary>
		private IReadSettings readSettings;

		private IWriteSettings writeSettings;

		private IConnectionPoint recentProjectExperimentConnectionPoint;

		private IConnectionPoint projectManagerConnectionPoint;

		/// <summary>
		/// Zero means not subscribed, and Unadvise skips that point.
		/// </summary>
		private int recentProjectExperimentConnectionPointCookie;

		private int projectManagerConnectionPointCookie;

		private _ProjectApplication projectApplication;

		private int idleProcessingEventSourceCookie;

		/// <summary>
		/// Shared by Instance, Initialize and Uninitialize.
		/// </summary>
		private static BackstageViewStartPageData instance;

		private bool dataBaseInfoInitialized;

		/// <summary>
		/// Property names that UpdateProperties raises for UpdatePropertiesType.ProjectLocal.
		/// </summary>
		private static readonly string[] ProjectLocalProperties = new string[]
		{
			"ActiveProjectRoot"
		};

		/// <summary>
		/// Property names that UpdateProperties raises for UpdatePropertiesType.ProjectDatabase.
		/// </summary>
		private static readonly string[] ProjectDatabaseProperties = new string[]
		{
			"DBWorkFolder",
			"DBPort",
			"DBPath"
		};

		private IIdleProcessingEventSource idleProcessingEventSource;
	}
}
