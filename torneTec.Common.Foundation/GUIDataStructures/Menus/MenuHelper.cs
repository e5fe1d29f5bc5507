using System.Collections;
using System.Windows.Forms;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.Common.Foundation.GUIDataStructures.Menus
{
    /// <summary>Adds items to a menu given as a tool strip, a drop-down item or a plain list.</summary>
    public static class MenuHelper
    {
        /// <summary>Decides whether an item is put into a menu at all; null lets every item in.</summary>
        public static Functor<ToolStripItem, bool> LicenseAvailableFunctor { get; set; }

        public static void AddMenuItem(object menu, ToolStripItem item)
        {
            if (LicenseAvailableFunctor != null && !LicenseAvailableFunctor(item))
                return;
            if (menu is ToolStripDropDownItem)
                ((ToolStripDropDownItem)menu).DropDownItems.Add(item);
            else if (menu is ToolStrip)
                ((ToolStrip)menu).Items.Add(item);
            else if (menu is IList)
                ((IList)menu).Add(item);
        }

        public static void AddSeparatorItem(object menu)
        {
            AddMenuItem(menu, new ToolStripSeparator());
        }

        /// <summary>
        /// Adds one item per top node of the forest; inner nodes become sub-menus of their children,
        /// leaves run <paramref name="click"/>.
        /// </summary>
        public static void AddMenuItemsForForest<T>(object menu, string dynEnv, IForest<T> forest,
            Functor<T, string> text, Functor<T, string[]> args, Functor<T, bool> enabled, VoidFunctor<T> click)
        {
            foreach (T node in forest.TopNodes)
                AddMenuItemForNode(menu, dynEnv, forest, node, text, args, enabled, click);
        }

        private static void AddMenuItemForNode<T>(object menu, string dynEnv, IForest<T> forest, T node,
            Functor<T, string> text, Functor<T, string[]> args, Functor<T, bool> enabled, VoidFunctor<T> click)
        {
            GeneralMenuItem item = new GeneralMenuItem(text(node), "AddMenuItemsForForest", dynEnv, args(node));
            if (forest.IsLeaf(node))
            {
                item.EnabledFunctor = () => enabled(node);
                item.Click += delegate { click(node); };
            }
            else
            {
                foreach (T child in forest.Children(node))
                    AddMenuItemForNode(item, dynEnv, forest, child, text, args, enabled, click);
            }
            AddMenuItem(menu, item);
        }
    }
}
