/*
 * WPF pieces of the start page. LinkButton is a button with a hand cursor whose content is a text
 * block. HelpCommand names a help topic and opens it through the start page data's help manager.
 * StartPageHelpControl is a tile that adds one LinkButton to its link panel for each HelpCommand
 * added to LinkList. It shows its description and links only in detail mode.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <summary>A command shown as a link (start page New/Open).</summary>
    public class LinkButton : Button
    {
        /// <summary>
        /// Text reads and writes this block, so assigning Content directly replaces it and Text no
        /// longer shows.
        /// </summary>
        private readonly TextBlock text = new TextBlock();

        public LinkButton()
        {
            Content = text;
            Cursor = System.Windows.Input.Cursors.Hand;
        }

        public string Text
        {
            get { return text.Text; }
            set { text.Text = value; }
        }
    }

    /// <summary>A help topic link: its text, help file and help id.</summary>
    public class HelpCommand
    {
        /// <summary>
        /// Leaves the image source null.
        /// </summary>
        public HelpCommand(string text, string helpFile, int helpId)
            : this(text, helpFile, helpId, null)
        {
        }

        public HelpCommand(string text, string helpFile, int helpId, string imageSource)
        {
            Text = text;
            HelpFile = helpFile;
            HelpID = helpId;
            ImageSource = imageSource;
        }

        public string Text { get; private set; }
        public string HelpFile { get; private set; }
        public int HelpID { get; private set; }
        public string ImageSource { get; private set; }

        /// <summary>Shows the help topic through the frame's help manager.</summary>
        public void Execute()
        {
            // When no help manager is set, the call is skipped and nothing is shown.
            BackstageViewStartPageData.Instance.HelpManager?.DisplayHelp(HelpFile, HelpID, torneTec.Common.HelpAccess.HelpCommands.HtmlTopic, 0);
        }
    }

    /// <summary>A help tile of the start page: caption, and in detail its description and links.</summary>
    public class StartPageHelpControl : Button
    {
        private readonly Image image = new Image { Width = 32, Height = 32 };
        private readonly TextBlock caption = new TextBlock { FontWeight = FontWeights.Bold };
        private readonly TextBlock description = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly StackPanel links = new StackPanel();
        private bool isDetail;

        public StartPageHelpControl()
        {
            var panel = new StackPanel();
            panel.Children.Add(image);
            panel.Children.Add(caption);
            panel.Children.Add(description);
            panel.Children.Add(links);
            Content = panel;
            LinkList = new ObservableCollection<HelpCommand>();
            // Reads only NewItems, so the link panel follows additions to LinkList in their order,
            // not removals.
            LinkList.CollectionChanged += (sender, e) =>
            {
                foreach (HelpCommand command in e.NewItems)
                {
                    var link = new LinkButton { Text = command.Text };
                    // Each link's click handler keeps its own command, because the foreach
                    // variable is new on every iteration.
                    link.Click += (s, a) => command.Execute();
                    links.Children.Add(link);
                }
            };
            // A new tile starts collapsed, showing only its image and caption.
            IsDetail = false;
        }

        public string Caption { get { return caption.Text; } set { caption.Text = value; } }
        public string Description { get { return description.Text; } set { description.Text = value; } }
        /// <summary>
        /// Returns null when the image holds an ImageSource that is not a BitmapSource.
        /// </summary>
        public BitmapSource ImageSource { get { return image.Source as BitmapSource; } set { image.Source = value; } }
        public ObservableCollection<HelpCommand> LinkList { get; private set; }

        public bool IsDetail
        {
            get { return isDetail; }
            set
            {
                isDetail = value;
                // Description and links switch together; Collapsed also frees their layout space.
                description.Visibility = links.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
