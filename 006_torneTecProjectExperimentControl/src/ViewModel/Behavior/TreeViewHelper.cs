/*
 * Visual-tree helpers reach the drag behaviors through inheritance. They find an ancestor of a
 * given type, the first ScrollViewer below an element, and the NavigatorItemBaseViewModel behind a
 * TreeViewItem through its parent's container generator. DragDropCollection is the drag payload:
 * it holds the dragged view models minus any item whose ancestor is already included. It also
 * gives their source paths as text, lists which paths exist as files, and serializes to a single
 * string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace torneTec.ProjectExperimentControls.ViewModel.Behavior
{
    public class TreeViewHelper
    {
        /// <summary>
        /// Return the Header Control if the item is a TreeViewItem and the Header is a Control
        /// Used for applying a Drag Drop Template
        /// </summary>
        public static FrameworkElement GetHeaderControl(TreeViewItem item)
        {
            // The header part is found by name in the item's control template; the result is null
            // when the template has no part of that name.
            return (FrameworkElement)item.Template.FindName("PART_Header", item);
        }

        /// <summary>
        /// Looks upward in the UI tree to find a parent of the specified type.
        /// </summary>
        protected static T FindAnchestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            // The check starts with current itself, so an element that already is a T is returned,
            // and the climb goes through visual parents up to the root.
            do
            {
                T ancestor = current as T;
                if (ancestor != null)
                {
                    return ancestor;
                }
                current = VisualTreeHelper.GetParent(current);
            } while (current != null);

            return null;
        }

        /// <summary>
        /// The element itself is never tested, only its descendants, and the result is null when
        /// there is no ScrollViewer below it.
        /// </summary>
        protected static ScrollViewer FindScrollViewer(DependencyObject element)
        {
            ScrollViewer scrollViewer = null;
            // Children are visited until a match is found, so the first match in depth-first
            // order is returned.
            for (int i = 0; scrollViewer == null && i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is ScrollViewer)
                {
                    scrollViewer = (ScrollViewer)VisualTreeHelper.GetChild(element, i);
                }
                else
                {
                    scrollViewer = FindScrollViewer(child);
                }
            }
            return scrollViewer;
        }

        /// <summary>
        /// Search for the closest NavigatorItemBaseViewModel up the visual tree of a TreeView
        /// </summary>
        protected static NavigatorItemBaseViewModel GetItemFromEventSource(TreeView treeView, TreeViewItem treeViewItem)
        {
            NavigatorItemBaseViewModel navigatorItemBaseViewModel = null;
            if (treeViewItem != null && treeView != null)
            {
                // The nearest ItemsControl above the container is a TreeViewItem for nested items
                // or the TreeView for top-level ones, and it owns the generator that maps the
                // container back to its item.
                ItemsControl parent = FindParent<ItemsControl>(treeViewItem);
                if (parent != null)
                {
                    object item = parent.ItemContainerGenerator.ItemFromContainer(treeViewItem);
                    // Anything that is not a NavigatorItemBaseViewModel, such as the value
                    // returned for an unknown container, leaves the result null.
                    NavigatorItemBaseViewModel temp = item as NavigatorItemBaseViewModel;
                    if (temp != null)
                    {
                        navigatorItemBaseViewModel = temp;
                    }
                }
            }
            return navigatorItemBaseViewModel;
        }

        /// <summary>
        /// Search for a parent of a framework element
        /// </summary>
        private static T FindParent<T>(FrameworkElement current)
            where T : FrameworkElement
        {
            do
            {
                // Unlike FindAnchestor, the search starts at the parent, so current itself is
                // never returned, and it stops when a parent is not a FrameworkElement.
                current = VisualTreeHelper.GetParent(current) as FrameworkElement;
                T ancestor = current as T;
                if (ancestor != null)
                {
                    return ancestor;
                }
            } while (current != null);
            return null;

        }
    }

    /// <summary>
    /// This class extends the default ObservableCollection and adds the ability to remove overlapping items
    /// </summary>
    [Serializable]
    internal class DragDropCollection : ObservableCollection<NavigatorItemBaseViewModel>, ISerializable
    {
        /// <summary>
        /// Empty for collections built from items; it holds the string read back by the
        /// deserialization constructor.
        /// </summary>
        private readonly string serializedData = string.Empty;

        public DragDropCollection(IEnumerable<NavigatorItemBaseViewModel> list)
        {
            // Items are visited in GetHierachyIndex order, and an item is skipped when any
            // ancestor on its Parent chain was already added. For example, with folder A and its
            // child b both in the list, if A is visited first only A is kept.
            var orderedList = list.OrderBy(x => x.GetHierachyIndex()).ToList();
            foreach (var item in orderedList)
            {
                bool addItem = true;
                for (NavigatorItemBaseViewModel parent = item.Parent; parent != null && addItem; parent = parent.Parent)
                {
                    // The parent walk stops at the first ancestor already in the collection.
                    addItem = !this.Contains(parent);
                }
                if (addItem)
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Constructor used for deserialization of the drag drop data
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected DragDropCollection(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Only the string is restored and no items are added, so ToString, HasFiles and
            // GetFilePaths see an empty collection, while GetObjectData emits this string again.
            this.serializedData = info.GetString("DragDropCollection");
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var item in this)
            {
                if (item.SourceInterface != null)
                {
                    // Each item with a SourceInterface adds one line, and an empty collection
                    // yields an empty string.
                    stringBuilder.AppendLine(item.SourceInterface.FullPath);
                }
            }

            return stringBuilder.ToString();
        }

        public bool HasFiles()
        {
            bool hasFiles = false;
            foreach (var item in this)
            {
                // The scan stops at the first path that exists as a file.
                if (item.SourceInterface != null && File.Exists(item.SourceInterface.FullPath))
                {
                    hasFiles = true;
                    break;
                }
            }
            return hasFiles;
        }

        public string[] GetFilePaths()
        {
            // Only paths that currently exist as files are returned, in collection order.
            return this.Where(item => item.SourceInterface != null)
                                .Where(item => File.Exists(item.SourceInterface.FullPath))
                                .Select(item => item.SourceInterface.FullPath)
                                .ToArray();
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A stored deserialized string takes precedence, so a collection passed through
            // serialization twice keeps its text; otherwise the current items' text is written.
            info.AddValue("DragDropCollection", (!string.IsNullOrEmpty(this.serializedData) ? this.serializedData : this.ToString()));
        }

        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The explicit interface method checks info and then delegates to the protected
            // virtual method, so a derived class can change what is written.
            GetObjectData(info, context);
        }

        #endregion
    }
}
