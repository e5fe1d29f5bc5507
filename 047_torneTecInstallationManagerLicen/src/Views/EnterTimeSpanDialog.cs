/*
 * Builds a small dialog window in code with three text fields preset from the constructor
 * arguments. After the dialog closes, the caller reads the entered span from OverallTimeSpan or
 * OverallSeconds. The values are parsed again on every read of those properties, so they reflect
 * the text boxes at that moment.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.InstallationManager.Licensing.Views
{
    /// <summary>
    /// Asks for a time span in days, hours and minutes (preset with the given values).
    /// </summary>
    public class EnterTimeSpanDialog : Window
    {
        private readonly TextBox days;
        private readonly TextBox hours;
        private readonly TextBox minutes;

        public EnterTimeSpanDialog(int days, int hours, int minutes)
        {
            Title = "Enter time span";
            SizeToContent = SizeToContent.WidthAndHeight;
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            this.days = AddField(panel, "Days", days);
            this.hours = AddField(panel, "Hours", hours);
            this.minutes = AddField(panel, "Minutes", minutes);
            Button ok = new Button { Content = "OK", IsDefault = true };
            // OK closes with DialogResult true only when the span is above zero. When all fields
            // are 0 or unreadable, the click does nothing and the dialog stays open.
            ok.Click += (sender, args) =>
            {
                if (OverallTimeSpan > TimeSpan.Zero)
                {
                    DialogResult = true;
                }
            };
            panel.Children.Add(ok);
            panel.Children.Add(new Button { Content = "Cancel", IsCancel = true });
            Content = panel;
        }

        /// <summary>
        /// The entered time span; fields that are no whole non-negative number count as 0.
        /// </summary>
        public TimeSpan OverallTimeSpan => new TimeSpan(Read(days), Read(hours), Read(minutes), 0);

        /// <summary>
        /// For example, 1 day, 2 hours and 3 minutes give 93780 seconds.
        /// </summary>
        public uint OverallSeconds => (uint)OverallTimeSpan.TotalSeconds;

        private static TextBox AddField(Panel panel, string label, int value)
        {
            TextBox textBox = new TextBox { Text = value.ToString() };
            panel.Children.Add(new Label { Content = label });
            panel.Children.Add(textBox);
            return textBox;
        }

        private static int Read(TextBox textBox)
        {
            return int.TryParse(textBox.Text, out int value) && value >= 0 ? value : 0;
        }
    }
}
