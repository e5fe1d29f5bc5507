/*
 * Lays out two labelled list boxes side by side and gives both the same handlers, set up in one
 * loop; each handler refers to the other list by comparing against m_Selected. Items are kept as
 * plain objects. Display text and tool tips come from optional delegates that are read each time
 * an event fires, so they can be set after construction. The getters return copies of the current
 * contents.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.GUIDataStructures.Controls
{
    /// <summary>
    /// Two lists, the items not selected and the selected items; a double click moves an item to the
    /// other list. Items show through ItemDisplayName, the description as the list's tool tip.
    /// </summary>
    public class ItemSelectionUserCtrl : UserControl
    {
        private readonly Label m_AllLabel = new Label();
        private readonly Label m_SelectedLabel = new Label();
        private readonly ListBox m_NotSelected = new ListBox();
        private readonly ListBox m_Selected = new ListBox();
        private readonly ToolTip m_ToolTip = new ToolTip();

        public ItemSelectionUserCtrl()
        {
            // Fixed pixel bounds with no anchoring or docking, so resizing the control leaves the
            // lists the same size.
            m_AllLabel.SetBounds(0, 0, 180, 16);
            m_SelectedLabel.SetBounds(190, 0, 180, 16);
            m_NotSelected.SetBounds(0, 20, 180, 280);
            m_Selected.SetBounds(190, 20, 180, 280);
            foreach (ListBox lb in new[] { m_NotSelected, m_Selected })
            {
                // The copy keeps each handler bound to its own list box.
                ListBox list = lb;
                list.FormattingEnabled = true;
                // Without ItemDisplayName, the item itself is given back and the list box makes
                // its text.
                list.Format += (s, e) => { e.Value = ItemDisplayName == null ? e.ListItem : ItemDisplayName(e.ListItem); };
                // A double click on either list moves its selected item to the other list; with
                // nothing selected, nothing happens.
                list.DoubleClick += (s, e) => MoveSelected(list, list == m_Selected ? m_NotSelected : m_Selected);
                list.SelectedIndexChanged += (s, e) =>
                {
                    object o = list.SelectedItem;
                    // An empty tool tip is shown when nothing is selected or when no
                    // ItemDescription is set.
                    m_ToolTip.SetToolTip(list, o == null || ItemDescription == null ? "" : ItemDescription(o));
                };
            }
            Controls.AddRange(new Control[] { m_AllLabel, m_SelectedLabel, m_NotSelected, m_Selected });
        }

        public Functor<object, string> ItemDisplayName { get; set; }

        public Functor<object, string> ItemDescription { get; set; }

        public Functor<object, Image> ItemImage { get; set; }

        public string AllItemsLabel
        {
            get { return m_AllLabel.Text; }
            set { m_AllLabel.Text = value; }
        }

        public string SelectedItemsLabel
        {
            get { return m_SelectedLabel.Text; }
            set { m_SelectedLabel.Text = value; }
        }

        public void AddItem(object o, bool selected)
        {
            (selected ? m_Selected : m_NotSelected).Items.Add(o);
        }

        /// <summary>
        /// No check is made that an item is not already in either list.
        /// </summary>
        public void AddItemRangeSelectedItems(IEnumerable<object> items)
        {
            foreach (object o in items)
            {
                m_Selected.Items.Add(o);
            }
        }

        public void RemoveAllItems()
        {
            m_Selected.Items.Clear();
            m_NotSelected.Items.Clear();
        }

        public IEnumerable<object> GetSelectedItemsEnumerable()
        {
            // Copies the items, so later moves and removals do not change what the caller holds.
            return new List<object>(ItemsOf(m_Selected));
        }

        public IEnumerable<object> GetNotSelectedItemsEnumerable()
        {
            return new List<object>(ItemsOf(m_NotSelected));
        }

        private static IEnumerable<object> ItemsOf(ListBox lb)
        {
            foreach (object o in lb.Items)
            {
                yield return o;
            }
        }

        private static void MoveSelected(ListBox from, ListBox to)
        {
            object o = from.SelectedItem;
            if (o != null)
            {
                // Remove takes out the first entry equal to the item, so with duplicates the entry
                // removed may not be the one clicked.
                from.Items.Remove(o);
                to.Items.Add(o);
            }
        }
    }
}
