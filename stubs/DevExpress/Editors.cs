// Stand-in for DevExpress.Xpf.Editors (DevExpress WPF editors, not served here): the editors 055
// places in its licence view, each a plain WPF control holding the value it edits.
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public class PasswordBoxEdit : Control
    {
        public string Text { get; set; } = string.Empty;

        public void Clear()
        {
            Text = string.Empty;
        }
    }

    public class DateEdit : Control
    {
        public DateTime DateTime { get; set; }

        public void Clear()
        {
            DateTime = default(DateTime);
        }
    }

    public class PopupColorEdit : Control
    {
        public Color Color { get; set; }
    }
}
