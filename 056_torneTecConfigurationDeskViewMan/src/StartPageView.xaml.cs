/*
 * Drives the start page. It fills a help grid from an embedded XML resource, shows the recent
 * projects and experiments list bound to a shared start-page data object, and turns button, grid
 * and context-menu actions into project application commands. The shared data object raises
 * change, sorting and uninitialize events that this view hooks in its constructor. The
 * uninitialize handler writes the project-name column position back to the setting it was read
 * from at construction. While the view is visible, idle-time processing refreshes the New and Open
 * buttons from the command enablement state.
 */
using torneTec.ProjectExperimentInternalLib5;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using torneTec.ConfigurationDesk.ViewManager.Properties;
using System.IO.IsolatedStorage;
using torneTec.Common.Foundation.GUIDataStructures;
using torneTec.Common.FoundationInitialization;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public partial class StartPageView : UserControl
    {
        const string StartPageSection = "StartPage";
        const string ProjectNamePositionName = "ProjectNamePosition";
        const string ExperimentNamePositionName = "ExperimentNamePosition";
        /// <summary>
        /// Backs the lazily created Instance property, so callers of Instance share one view.
        /// </summary>
        static StartPageView instance = null;
        /// <summary>
        /// Helper bound to the recent list grid; it needs the grid created by InitializeComponent,
        /// so it is built right after that call.
        /// </summary>
        RecentListHelper recentListHelper;


        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageView"/> class.
        /// </summary>
        public StartPageView()
        {
            InitializeComponent();

            recentListHelper = new RecentListHelper(dataGridProjectExperiment);
            // Bindings in the view resolve against the shared start-page data singleton.
            DataContext = BackstageViewStartPageData.Instance;
            
            BackstageViewStartPageData.Instance.RecentProjectExperimentChanged += new RecentProjectExperimentChangedHandler(Instance_RecentProjectExperimentChanged);
            BackstageViewStartPageData.Instance.UninitializeObject += new UninitializeObjectHandler(Instance_UninitializeObject);
            // Help controls must exist before the loop below picks the first one to expand.
            ReadHelp();

            foreach (var item in gridHelp.Children)
            {
                // Show the first help control in detail
                StartPageHelpControl control = item as StartPageHelpControl;
                if (control != null)
                {
                    control.IsDetail = true;
                    break;
                }
            }

            BackstageViewStartPageData.Instance.RecentProjectExperimentSortingChanged += new RecentProjectExperimentSortingChangedHandler(recentListHelper.SortingChanged);
            BackstageViewStartPageData.Instance.RecentProjectExperimentSortingReset += new RecentProjectExperimentSortingResetHandler(recentListHelper.SortingReseted);
			// Restores the first column's display position from the setting that the uninitialize
			// handler writes, with 0 passed along as the default argument.
			dataGridProjectExperiment.Columns[0].DisplayIndex = (int)BackstageViewStartPageData.Instance.ReadSetting(StartPageSection, ProjectNamePositionName, 0);
        }

        public static StartPageView Instance
        {
            get
            {
                // The view is built on first access and reused afterwards; WPF controls must be
                // created on a UI thread, so that first access has to come from one.
                if (instance == null)
                {
                    instance = new StartPageView();
                }

                return instance;
            }
        }

        private void Instance_UninitializeObject(object sender, EventArgs e)
        {
            // Unsubscribes before saving, so the setting is written once even if the event is
            // raised again later.
            BackstageViewStartPageData.Instance.UninitializeObject -= new UninitializeObjectHandler(Instance_UninitializeObject);
			// Saves the column position that the constructor restores on the next start.
			BackstageViewStartPageData.Instance.WriteSetting(StartPageSection, ProjectNamePositionName, dataGridProjectExperiment.Columns[0].DisplayIndex);
        }

        private void ReadHelp()
        {
            try
            {
                // The help layout comes from an XML string resource; each HelpControl element,
                // wherever it sits in the tree, becomes one grid row.
                StringReader sr = new StringReader(Properties.Resources.StartPageHelp);
                XmlDocument doc = new XmlDocument();
                doc.Load(sr);

                foreach (XmlNode node in doc.SelectNodes("//HelpControl"))
                {
                    // Add the row definition
                    RowDefinition rowDef = new RowDefinition();
                    rowDef.Height = GridLength.Auto;
                    gridHelp.RowDefinitions.Add(rowDef);

                    // Add the control
                    StartPageHelpControl control = new StartPageHelpControl();
                    control.Margin = new Thickness(0, 0, 5, 0);
                    // Each control gets its own auto-sized row, and Count - 1 indexes that new
                    // row; for example the third HelpControl adds a row and lands at index 2.
                    Grid.SetRow(control, gridHelp.RowDefinitions.Count - 1);
                    control.Click += new RoutedEventHandler(HelpControl_Click);

                    // Read caption
                    XmlNode captionNode = node.SelectSingleNode(XmlHelper.Queries.LocalNode("Caption"));
                    control.Caption = XmlHelper.GetElementValue(captionNode);

                    // Read description
                    XmlNode descriptionNode = node.SelectSingleNode(XmlHelper.Queries.LocalNode("Description"));
                    control.Description = XmlHelper.GetElementValue(descriptionNode);

                    string imagePath = XmlHelper.GetAttributeValue(node, "ImageSource");
                    if (!string.IsNullOrWhiteSpace(imagePath))
                    {
                        control.ImageSource = new ImageSourceConverter().ConvertFromString(@"pack://application:,,," + imagePath) as BitmapSource;
                    }

                    foreach (XmlNode linkNode in node.SelectNodes(XmlHelper.Queries.LocalNode("HelpLink")))
                    {
                        // A non-numeric HelpID makes Int32.Parse throw FormatException, which the
                        // catch below reports; reading stops there, while controls already added
                        // stay in the grid.
                        int helpId = Int32.Parse(XmlHelper.GetAttributeValue(linkNode, "HelpID"));
                        string imageSource = XmlHelper.GetAttributeValue(linkNode, "ImageSource");
                        HelpCommand linkCommand = null;

                        // The overload with an image is used only when the link names a non-blank
                        // image source.
                        if (string.IsNullOrWhiteSpace(imageSource))
                        {
                            linkCommand = new HelpCommand(
                                XmlHelper.GetAttributeValue(linkNode, "Text"),
                                XmlHelper.GetAttributeValue(linkNode, "HelpFile"),
                                helpId);
                        }
                        else
                        {
                            linkCommand = new HelpCommand(
                                XmlHelper.GetAttributeValue(linkNode, "Text"),
                                XmlHelper.GetAttributeValue(linkNode, "HelpFile"),
                                helpId,
                                imageSource);
                        }

                        if (control != null)
                        {
                            control.LinkList.Add(linkCommand);
                        }
                    }

                    gridHelp.Children.Add(control);
                }
            }
            catch (Exception messageExc)
            {
                // Exact type comparison: only these four types are reported as a start-page
                // message, so subclasses such as ArgumentNullException are rethrown.
                if (typeof(FormatException) == messageExc.GetType() ||
                    typeof(System.Xml.XmlException) == messageExc.GetType() ||
                    typeof(System.Xml.XPath.XPathException) == messageExc.GetType() ||
                    typeof(ArgumentException) == messageExc.GetType())
                {
                    BackstageWrapper.SubmitMessage("ErrorInitializeStartPage", null, messageExc.Message);
                }
                else
                {
                    throw;
                }
            }
        }
        
        void Instance_RecentProjectExperimentChanged(object sender, EventArgs e)
        {
			// Any change to the recent list drops the current sort order.
			recentListHelper.ResetSortDirection();                                
        }

        void New_Click(object sender, RoutedEventArgs e)
        {
            // Command 40700 is also the one whose enablement drives the New button in
            // UpdateButtons.
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40700);
        }

        void Open_Click(object sender, RoutedEventArgs e)
        {
			IDSProjectManager projectManager = BackstageViewStartPageData.Instance.ProjectManager;
			
			BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701);          
        }

        void OpenFile_Click(object sender, RoutedEventArgs e)
        {
            BackstageViewStartPageData.Instance.ComponentSite.Application.DocumentCommands.Open();
        }       
        
        /// <summary>
        /// Opens a project/experiment from the recent list
        /// </summary>
        /// <param name="item">The project/experiment within the recent projects list</param>
        private void OpenProjectExperiment(RecentProjectExperiment item)
        {
			// Selection is cleared before the open command runs, so the grid shows no selected row
			// afterwards.
			dataGridProjectExperiment.SelectedItem = null;
            // Same open command as the Open button, here given the entry's recent-list index as
            // argument.
            BackstageWrapper.Instance.ExecuteProjectApplicationCommand(40701, item.Index);
        }

        private void DataGridCellProjectExperiment_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RecentProjectExperiment rpe = dataGridProjectExperiment.SelectedItem as RecentProjectExperiment;
            if (rpe != null)
            {
                OpenProjectExperiment(rpe);
            }
        }

        private void DataGridCellProjectExperiment_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key opens the selected entry; other keys pass through to normal grid
            // handling.
            if (e.Key == Key.Return)
            {
                RecentProjectExperiment rpe = dataGridProjectExperiment.SelectedItem as RecentProjectExperiment;
                if (rpe != null)
                {
                    OpenProjectExperiment(rpe);
                }
            }
        }

        private void DataGridProjectExperiment_ResetSortDirection_Click(object sender, RoutedEventArgs e)
        {
            recentListHelper.ResetSortDirection();
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Idle refreshing is hooked only while the view is visible and unhooked when it is
            // hidden, so a hidden page does no work on idle.
            if((bool)e.NewValue == true)
            {
                ComponentDispatcher.ThreadIdle += ComponentDispatcher_ThreadIdle;
            }
            else
            {
                ComponentDispatcher.ThreadIdle -= ComponentDispatcher_ThreadIdle;
            }
        }

        void ComponentDispatcher_ThreadIdle(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        void UpdateButtons()
        {
			// Whether a project is active switches the New button caption between the
			// project-and-experiment text and the experiment-only text.
			IDSProject activeProject = BackstageViewStartPageData.Instance.ProjectManager.GetActiveProject();

            if (activeProject == null)
            {
                buttonNew.Text = Properties.Resources.NewProjectExperimentStartPage;
            }
            else
            {
                buttonNew.Text = Properties.Resources.NewExperimentStartPage;
            }

            // Button enablement mirrors the current availability of the same commands the buttons
            // execute.
            buttonNew.IsEnabled = BackstageWrapper.Instance.GetIsEnabledForCommand(40700);
            buttonOpen.IsEnabled = BackstageWrapper.Instance.GetIsEnabledForCommand(40701);
        }

        private void MenuItemRecentProjectExperimentOpen_Click(object sender, RoutedEventArgs e)
        {
            RecentProjectExperiment rpe = dataGridProjectExperiment.SelectedItem as RecentProjectExperiment;
            if (rpe != null)
            {
                OpenProjectExperiment(rpe);
            }
        }

        private void MenuItemRecentProjectExperimentClear_Click(object sender, RoutedEventArgs e)
        {
            RecentListHelper.ClearRecentProjectsList();
        }

        private void MenuItemRecentProjectExperimentRemove_Click(object sender, RoutedEventArgs e)
        {
            // The removal works on the grid's current selection.
            RecentListHelper.RemoveFromRecentProjectsList(dataGridProjectExperiment);
        }

        private void HelpControl_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in gridHelp.Children)
            {
                // Show only the clicked help control in detail
                StartPageHelpControl control = item as StartPageHelpControl;
                // Collapses every other expanded control and expands the sender, so after a click
                // only the clicked control shows detail.
                if (control != null &&
                    item != sender &&
                    control.IsDetail)
                {
                    control.IsDetail = false;
                }
                else if (control != null &&
                    item == sender)
                {
                    control.IsDetail = true;
                }
            }
        }

        private void DataGridProjectExperiment_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorting is forwarded to the shared data object, whose sorting-changed event reaches
            // the helper through the handler hooked in the constructor.
            BackstageViewStartPageData.Instance.FireRecentProjectExperimentSortingChanged(dataGridProjectExperiment, e); 
        }
        
    }   
}
