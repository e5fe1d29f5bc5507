/*
 * Handles the frame component's lifecycle callbacks for the start page. ConnectToOtherComponents
 * creates the shared BackstageViewStartPageData, and CreateUserInterface defines the commands and
 * registers the start-page command and four ribbon backstage windows. FinalizeInitialization shows
 * the start page when the setting asks for it, StartupCompleted refreshes the data, and
 * RemoveComponentConnections tears it down. SetSite must come first. Because the later callbacks
 * dereference BackstageViewStartPageData.Instance directly, ConnectToOtherComponents has to run
 * before them.
 */
using System;
using System.Drawing;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.FrameComponent;
using torneTec.ConfigurationDesk.ViewManager.Properties;

namespace torneTec.ConfigurationDesk.ViewManager
{
	public class BackstageViewStartPageManager
	{
		public void SetSite(IFrameComponentSite site)
		{
			this.componentSite = site;
		}

		/// <summary>
		/// Pushes every property and the recent list to bound views, then runs PluginScriptHelper.
		/// </summary>
		internal void StartupCompleted(object sender, EventArgs e)
		{
			BackstageViewStartPageData.Instance.UpdateAll();
			PluginScriptHelper.PluginScriptHelper.Execute();
		}

		internal void RemoveComponentConnections(object sender, EventArgs e)
		{
			BackstageViewStartPageData.Uninitialize();
		}

		internal void FinalizeInitialization(object sender, EventArgs e)
		{
			if (BackstageViewStartPageData.Instance.ShowPageAtStartup)
			{
				StartPageManager.ShowStartPage();
			}
		}

		internal void ConnectToOtherComponents(object sender, EventArgs e)
		{
			BackstageViewStartPageData.Initialize(this.componentSite);
		}

		internal void Disconnect(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Commands are always defined. The start-page command binding is added only when the data
		/// object initialized, and the backstage windows only when a ribbon also exists.
		/// </summary>
		internal void CreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
		{
			Command.DefineCommands(this.componentSite);
			if (BackstageViewStartPageData.Instance.IsInitialized)
			{
				((IIconHolder)Command.ShowStartPage).Bitmap = Resources.StartPageImage;
				FrameCommandBinding frameCommandBinding = new FrameCommandBinding(Command.ShowStartPage);
				frameCommandBinding.Executed += this.ShowStartPage_Executed;
				this.componentSite.Commands.Add(frameCommandBinding);
				if (this.componentSite.Application.Ribbon.Exists)
				{
					try
					{
						// The factory builds its window only when the ribbon asks for it. It keeps
						// the window in a field and calls StartupCompleted on it before returning;
						// the int argument is ignored. The three factories below work the same
						// way.
						Func<int, object> openFrameFactory = delegate(int x)
						{
							this.openBackstageWindow = new OpenBackstageWindow(this.componentSite);
							this.openBackstageWindow.StartupCompleted();
							return this.openBackstageWindow;
						};
						e.AddRibbonBackstageWindow(55190, openFrameFactory);
					}
					catch (Exception ex)
					{
						// The failure is reported and then rethrown, so the windows after this one
						// are not registered.
						BackstageWrapper.SubmitMessage("AddRibbonFailed", "BackstageOpen", ex.Message);
						throw ex;
					}
					try
					{
						Func<int, object> saveAsFrameFactory = delegate(int x)
						{
							this.saveAsBackstageWindow = new SaveAsBackstageWindow(this.componentSite);
							this.saveAsBackstageWindow.StartupCompleted();
							return this.saveAsBackstageWindow;
						};
						e.AddRibbonBackstageWindow(55191, saveAsFrameFactory);
					}
					catch (Exception ex)
					{
						BackstageWrapper.SubmitMessage("AddRibbonFailed", "BackstageSaveAs", ex.Message);
						throw ex;
					}
					try
					{
						Func<int, object> newFrameFactory = delegate(int x)
						{
							this.newBackstageWindow = new NewBackstageWindow(this.componentSite);
							this.newBackstageWindow.StartupCompleted();
							return this.newBackstageWindow;
						};
						e.AddRibbonBackstageWindow(55193, newFrameFactory);
					}
					catch (Exception ex)
					{
						BackstageWrapper.SubmitMessage("AddRibbonFailed", "BackstageNew", ex.Message);
						throw ex;
					}
					try
					{
						Func<int, object> recentlyUsedFrameFactory = delegate(int x)
						{
							this.recentlyUsedBackstageWindow = new RecentlyUsedBackstageWindow(this.componentSite);
							this.recentlyUsedBackstageWindow.StartupCompleted();
							return this.recentlyUsedBackstageWindow;
						};
						e.AddRibbonBackstageWindow(55192, recentlyUsedFrameFactory);
					}
					catch (Exception ex)
					{
						BackstageWrapper.SubmitMessage("AddRibbonFailed", "BackstageRecentlyUsed", ex.Message);
						throw ex;
					}
					try
					{
						// Start-page setup runs last, after all four windows are registered.
						StartPageManager.Initialize(e);
					}
					catch (Exception ex)
					{
						BackstageWrapper.SubmitMessage("ErrorInitializeStartPage", null, ex.Message);
						throw ex;
					}
				}
			}
		}

		private void ShowStartPage_Executed(object sender, EventArgs e)
		{
			StartPageManager.ShowStartPage();
		}

		private IFrameComponentSite componentSite;

		private RecentlyUsedBackstageWindow recentlyUsedBackstageWindow;

		private OpenBackstageWindow openBackstageWindow;

		private SaveAsBackstageWindow saveAsBackstageWindow;

		private NewBackstageWindow newBackstageWindow;
	}
}
