/*
 * Builds, in code, a WPF list of messages with a filter panel above and a count below, and hands
 * out that one control class as both a message browser and a log view. The control stores nothing
 * itself: adding, clearing, filtering, settings and session observing go to a MessageList, and
 * every Changed event from that list rebuilds the shown items from its VisibleMessages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.Common.Configuration;

namespace torneTec.Common.MessageHandler
{
    /// <summary>Creates the message controls of the frame's windows.</summary>
    public static class MessageDialogService
    {
        public static IMessageBrowser CreateMessageBrowserControl()
        {
            return new MessageBrowserControl();
        }

        /// <summary>
        /// Same class as the browser, so a log view also answers the browser calls.
        /// </summary>
        public static ILogFileView CreateLogFileViewControl()
        {
            return new MessageBrowserControl();
        }
    }

    /// <summary>
    /// WPF list of messages (built in code): the filter panel above, the message count below; the
    /// messages and their filtering are kept by a <see cref="MessageList"/>.
    /// </summary>
    internal class MessageBrowserControl : UserControl, IMessageBrowser, ILogFileView
    {
        private readonly MessageList list = new MessageList();
        private readonly ListBox listBox = new ListBox { SelectionMode = SelectionMode.Extended };
        private readonly TextBox filterBox = new TextBox();
        private readonly DockPanel filterPanel = new DockPanel();
        private readonly TextBlock countText = new TextBlock();

        internal MessageBrowserControl()
        {
            var label = new TextBlock { Text = "Filter: ", VerticalAlignment = VerticalAlignment.Center };
            filterPanel.Children.Add(label);
            filterPanel.Children.Add(filterBox);
            // Each keystroke sets FilterText, which raises Changed and rebuilds the whole list.
            filterBox.TextChanged += (sender, args) => list.FilterText = filterBox.Text;

            var panel = new DockPanel();
            DockPanel.SetDock(filterPanel, Dock.Top);
            DockPanel.SetDock(countText, Dock.Bottom);
            panel.Children.Add(filterPanel);
            panel.Children.Add(countText);
            // Added last, so the DockPanel gives the list box the space the docked panel and count
            // leave over.
            panel.Children.Add(listBox);
            Content = panel;

            list.Changed += (sender, args) => ShowMessages();
            ShowFilterPanel = false;
            ShowMessageCount = true;
        }

        public bool ShowFilterPanel
        {
            get { return list.ShowFilterPanel; }
            set
            {
                list.ShowFilterPanel = value;
                // Hiding the panel does not clear the filter text; VisibleMessages still applies
                // it.
                filterPanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool ShowMessageCount
        {
            get { return countText.Visibility == Visibility.Visible; }
            set { countText.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool ObserveSessions
        {
            get { return list.ObserveSessions; }
            set { list.ObserveSessions = value; }
        }

        public void ReadSettings(IReadSettings settings, string section)
        {
            list.ReadSettings(settings, section);
            // The list loads the stored values, then the UI is brought in line with them; setting
            // the box's text raises TextChanged, which writes the same text back to the list.
            ShowFilterPanel = list.ShowFilterPanel;
            filterBox.Text = list.FilterText;
        }

        public void WriteSettings(IWriteSettings settings, string section)
        {
            list.WriteSettings(settings, section);
        }

        public void SetMessageFilter(Func<IMessage, bool> filter)
        {
            list.SetMessageFilter(filter);
        }

        public void ClearMessageFilter()
        {
            list.ClearMessageFilter();
        }

        public void AddMessages(IEnumerable<IMessage> messages)
        {
            list.AddMessages(messages);
        }

        public void ClearMessages()
        {
            list.ClearMessages();
        }

        public void CopyMessages()
        {
            // Each item's Tag holds its message, so the copied lines are regenerated from the
            // selected messages rather than read from the shown items.
            Clipboard.SetText(MessageList.GetText(listBox.SelectedItems.Cast<ListBoxItem>().Select(item => (IMessage)item.Tag)));
        }

        public bool CanCopyMessages()
        {
            return listBox.SelectedItems.Count > 0;
        }

        public bool OpenHelp()
        {
            return false;
        }

        public void Dispose()
        {
            // Removes the process-wide handler as a display; without this the list keeps receiving
            // every submitted message.
            list.ObserveSessions = false;
        }

        private void ShowMessages()
        {
            IList<IMessage> visible = list.VisibleMessages;
            // The items are recreated, so any selection is lost whenever the list changes.
            listBox.Items.Clear();
            foreach (IMessage message in visible)
            {
                listBox.Items.Add(new ListBoxItem { Content = MessageList.FormatMessage(message), Tag = message });
            }
            // Counts after both filters: with 10 stored and 3 matching, it shows "3 messages".
            countText.Text = visible.Count + " messages";
        }
    }
}
