/*
 * Lazily created singleton that forwards frame lifecycle callbacks to one
 * BackstageViewStartPageManager and holds the table of backstage actions. Actions are registered
 * by id with AddCommand and looked up with GetAction, which the enable-state and execute helpers
 * share. ExecuteProjectApplicationCommand chooses between running an action directly, handing
 * recent-list entries to it, or closing the current project and loading a recent one by index.
 * SubmitMessage wraps MessageHandling so the other classes can report errors with a label and an
 * optional detail.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.FrameComponent;

namespace torneTec.ConfigurationDesk.ViewManager
{
	internal sealed class BackstageWrapper
	{
		private BackstageWrapper()
		{
			this.m_PageManager = new BackstageViewStartPageManager();
		}

		/// <summary>
		/// Creation happens under a lock, so concurrent first calls still share one instance.
		/// </summary>
		internal static BackstageWrapper Instance
		{
			get
			{
				BackstageWrapper result;
				lock (BackstageWrapper.s_lockObject)
				{
					if (BackstageWrapper.s_Instance == null)
					{
						BackstageWrapper.s_Instance = new BackstageWrapper();
					}
					result = BackstageWrapper.s_Instance;
				}
				return result;
			}
		}

		internal void SetSite(IFrameComponentSite site)
		{
			this.m_PageManager.SetSite(site);
		}

		internal void CreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
		{
			this.m_PageManager.CreateUserInterface(sender, e);
		}

		internal void ConnectToOtherComponents(object sender, EventArgs e)
		{
			this.m_PageManager.ConnectToOtherComponents(sender, e);
		}

		internal void StartupCompleted(object sender, EventArgs e)
		{
			this.m_PageManager.StartupCompleted(sender, e);
		}

		internal void FinalizeInitialization(object sender, EventArgs e)
		{
			this.m_PageManager.FinalizeInitialization(sender, e);
		}

		internal void RemoveComponentConnections(object sender, EventArgs e)
		{
			this.m_PageManager.RemoveComponentConnections(sender, e);
		}

		internal void Disconnect(object sender, EventArgs e)
		{
			this.m_PageManager.Disconnect(sender, e);
		}

		/// <summary>
		/// A duplicate id keeps the first action and reports an error. The caption, tooltip,
		/// description, category and icon are not stored here.
		/// </summary>
		internal void AddCommand(int id, string caption, string tooltip, string description, string category, Bitmap icon, IAction action)
		{
			if (this.m_Actions.ContainsKey(id))
			{
				BackstageWrapper.SubmitMessage("ErrorInitializeStartPage", "ErrorInitializeStartPage", "CommandID: " + id.ToString() + " already present");
				return;
			}
			this.m_Actions.Add(id, action);
		}

		/// <summary>
		/// An unknown id is reported once and remembered in m_Failed, so later lookups of the same
		/// id return null without another message.
		/// </summary>
		internal IAction GetAction(int id)
		{
			if (this.m_Failed.Contains(id))
			{
				return null;
			}
			if (!this.m_Actions.ContainsKey(id))
			{
				this.m_Failed.Add(id);
				BackstageWrapper.SubmitMessage("ErrorInitializeStartPage", "ErrorInitializeStartPage", "CommandID: " + id.ToString() + " not supported");
				return null;
			}
			return this.m_Actions[id];
		}

		internal bool GetRecentListAvailable()
		{
			return true;
		}

		/// <summary>
		/// An unknown id reports disabled; otherwise the action decides, given its own name.
		/// </summary>
		internal bool GetIsEnabledForCommand(int cmd)
		{
			IAction action = this.GetAction(cmd);
			if (action == null)
			{
				return false;
			}
			return action.CanDoOp(action.Name);
		}

		/// <summary>
		/// Stops when there is no action or CanDoOp fails. The two recent-list commands receive
		/// addInfos[0] under "Projects", so they need at least one extra argument. With index -1
		/// the action simply runs. Any other index closes the current project through
		/// CloseProjectAndApplication instead of running cmd's action, then loads recent entry
		/// index if no project remains active.
		/// </summary>
		internal void ExecuteProjectApplicationCommand(int cmd, int index = -1, params object[] addInfos)
		{
			IAction action = this.GetAction(cmd);
			if (action == null)
			{
				return;
			}
			if (!action.CanDoOp(string.Empty))
			{
				return;
			}
			if (cmd == RemoveFromRecentList || cmd == ClearRecentList)
			{
				IAdditionalInformation additionalInformation = action as IAdditionalInformation;
				if (additionalInformation != null)
				{
					additionalInformation.SetAdditionalInformation("Projects", addInfos[0]);
				}
				action.DoOp(action.Name);
				return;
			}
			if (index == -1)
			{
				action.DoOp(action.Name);
				return;
			}
			IAction closeAction = this.GetAction(CloseProjectAndApplication);
			if (closeAction != null)
			{
				closeAction.DoOp(closeAction.Name);
			}
			if (!BackstageViewStartPageData.Instance.IsActiveProjectAvailable)
			{
				try
				{
					BackstageViewStartPageData.Instance.ProjectManager.LoadRecentProjectWithActiveItem(index);
					return;
				}
				catch (COMException)
				{
					BackstageViewStartPageData.Instance.ProjectManager.RemoveFromRecentExperimentList(index);
					return;
				}
			}
		}

		/// <summary>
		/// Without Detail only the label is sent. Otherwise one pair is sent, keyed by Info, or by
		/// the label when Info is null or empty. For example, ("AddRibbonFailed", "BackstageOpen",
		/// msg) sends the pair ("BackstageOpen", msg).
		/// </summary>
		internal static void SubmitMessage(string label, string Info = "", object Detail = null)
		{
			if (Detail == null)
			{
				MessageHandling.Instance.SubmitMessage(label);
				return;
			}
			Pair<string, object> item = new Pair<string, object>(string.IsNullOrEmpty(Info) ? label : Info, Detail);
			MessageHandling.Instance.SubmitMessage(label, new Pair<string, object>[]
			{
				item
			});
		}

		internal static void SubmitMessage(string label, Pair<string, object>[] infos)
		{
			MessageHandling.Instance.SubmitMessage(label, infos);
		}

		/// <summary>
		/// These command ids are the keys used in m_Actions and passed to GetAction.
		/// </summary>
		internal const int AddApplication = 40700;

		internal const int OpenApplication = 40701;

		internal const int SaveApplication = 40702;

		internal const int CloseProjectAndApplication = 40703;

		internal const int ExportApplication = 40713;

		internal const int RecentProjects = 40720;

		internal const int OpenFromDataBase = 40733;

		internal const int SubmitToDataBase = 40734;

		internal const int ImportApplication = 40710;

		internal const int RemoveFromRecentList = 40741;

		internal const int ClearRecentList = 40742;

		internal const int CloseProjectIconOnly = 40743;

		internal const int InsertScriptIconOnly = 55170;

		internal const int SettingsIconOnly = 55171;

		internal const int RefreshPlatformConfiguration = 41016;

		private BackstageViewStartPageManager m_PageManager;

		private Dictionary<int, IAction> m_Actions = new Dictionary<int, IAction>();

		/// <summary>
		/// Holds ids already reported as unsupported; it is a List, so each check is a linear
		/// search.
		/// </summary>
		private List<int> m_Failed = new List<int>();

		private static BackstageWrapper s_Instance = null;

		private static object s_lockObject = new object();
	}
}
