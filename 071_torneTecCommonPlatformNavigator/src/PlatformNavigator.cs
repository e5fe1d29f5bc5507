using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using System.Security.Cryptography;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.LookAndFeel;
using System.Runtime.InteropServices;
using torneTec.Common.MessageHandlerInterfaces;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Menu;
using System.Timers;

namespace torneTec.Common.PlatformNavigator
{
  /// <summary>
  /// The columns which should be shown in the tree list of the Platform Navigator.
  /// </summary>
  [ComVisible(true)]
  public enum NavigatorColumnsEnum
  {
    /// <summary>
    /// The column for the device name.
    /// </summary>
    NAVIGATOR_DEVICENAME = 0x0001,
    /// <summary>
    /// The column for the activate checkboxes.
    /// </summary>
    NAVIGATOR_ACTIVATEDEVICE = 0x0002,
    /// <summary>
    /// The column for the device state.
    /// </summary>
    NAVIGATOR_DEVICE_STATE_ICON = 0x0004,
    /// <summary>
    /// The column for the experiment state.
    /// </summary>
    NAVIGATOR_EXPERIMENT_STATE = 0x0008,
    /// <summary>
    /// List of all above columns.
    /// </summary>
    NAVIGATOR_ALL_COLUMN = -1
  }

  /// <summary>
  /// Interface of the Platform Navigator. Key functions for creating and controlling the tree.
  /// </summary>
  public interface IPlatformNavigator
  {
    /// <summary>
    /// Create the Platform Navigator tree-list.
    /// </summary>
    /// <param name="ctrlParent">The managed object of the parent control (*cast* from System.Windows.Forms.Control).</param>
    /// <param name="msgHandler">The message handler object of the host application.</param>
    /// <returns>COM object that implements the IPlatformNavigator2 interface.</returns>
    object Create([MarshalAs(UnmanagedType.Struct)] object ctrlParent, [MarshalAs(UnmanagedType.IUnknown)] object msgHandler);
    /// <summary>
    /// Implements the *OnSize* method of the *IOleInPlaceObject* interface.
    /// Call the function if the parent control has resized. For example in OLE Automation and Site functions.
    /// </summary>
    /// <param name="cx">The new width.</param>
    /// <param name="cy">The new height.</param>
    void SetContentSize(int cx, int cy);
    /// <summary>
    /// Add one or more device roots.
    /// </summary>
    /// <param name="deviceNodes">Tree node or array of tree nodes (IUnknown).</param>
    void AddDevice([MarshalAs(UnmanagedType.IUnknown)] object deviceNodes);
    /// <summary>
    /// Remove a device root.
    /// </summary>
    /// <param name="deviceNodes">Tree node to remove (IUnknown).</param>
    void RemoveDevice([MarshalAs(UnmanagedType.IUnknown)] object deviceNodes);
    /// <summary>
    /// Sets the focus to the tree.
    /// </summary>
    void SetFocus();
    /// <summary>
    /// Add a *node* as parent for further device roots.
    /// </summary>
    /// <param name="deviceParent">The node (IUnknown).</param>
    void AddParent([MarshalAs(UnmanagedType.IUnknown)] object deviceParent);
    /// <summary>
    /// Show the context menu and specifies whether the mouse position should be used or the center of the \a width and the \a height.
    /// </summary>
    bool ShowContext(int width, int height, bool useMouseCoordinates);
    /// <summary>
    /// Updates the tree-list content. The tree should be repainted manually.
    /// </summary>
    void UpdateTree();
    /// <summary>
    /// Returns the name of the device with the current mouse position.
    /// </summary>
    string SelectedDeviceName();
    /// <summary>
    /// Modifies a existing node identified by \a name with the new \a text.
    /// </summary>
    void UpdateNode(string name, string text);
    /// <summary>
    /// Let the Platform Navigator handle a key click.
    /// </summary>
    /// <param name="key">The key the TranslateAccelerator interface was called with.</param>
    /// <returns>True if the Platform Navigator is responsible for the key.</returns>
    bool HandleKey(int key);
    /// <summary>
    /// Determines if the tree is in edit mode.
    /// </summary>
    bool IsInEditMode();
    /// <summary>
    /// Saves the current expansion state and the visible columns.
    /// </summary>
    void SaveExpansionState(string path);
    /// <summary>
    /// Restores the expansion state and the visible columns.
    /// </summary>
    void RestoreExpansionState(string path);
    /// <summary>
    /// Specifies whether the stored expand state should be used or not.
    /// </summary>
    void UseStoredExpandState(bool useStored);
    /// <summary>
    /// Specifies whether the navigator should use a tree-list (VARIANT_TRUE) or a list view (VARIANT_FALSE).
    /// The tree-list can be enhanced with additional columns.
    /// </summary>
    void UseTreeListView(bool useTreeList, bool useProperties);
    /// <summary>
    /// Sets a property list as user specific one.
    /// </summary>
    void PropertyObject([MarshalAs(UnmanagedType.IUnknown)] object properties);
    /// <summary>
    /// Sets a own image list for the *Selected Features* or the *Selected State*.
    /// </summary>
    void SetImageList([MarshalAs(UnmanagedType.Struct)] object bitmap, bool isStateList);
  }

  /// <summary>
  /// 2nd interface of the Platform Navigator. More functions.
  /// </summary>
  public interface IPlatformNavigator2 : IPlatformNavigator
  {
    /// <summary>
    /// Displays additional columns in the tree-list. Combine the enum NavigatorColumnsEnum with \a OR.
    /// </summary>
    void AddVisibleColumns(Int64 columns);
    /// <summary>
    /// Remove a list of columns. Combine the enum NavigatorColumnsEnum with \a OR.
    /// </summary>
    void RemoveVisibleColumns(Int64 columns);
    /// <summary>
    /// Sets a COM event listener. *Fire* method must be implemented by the COM object.
    /// </summary>
    int AddEventListener([MarshalAs(UnmanagedType.IUnknown)] Object listener);
    /// <summary>
    /// Removes a COM event listener added by *AddEventListener*.
    /// </summary>
    bool RemoveEventListener(int cookie);
  }

  /// <summary>
  /// 3rd interface
  /// </summary>
  public interface IPlatformNavigator3 : IPlatformNavigator2
  {
    /// <summary>
    /// Counterpart to Create for the whole navigator, as opposed to RemoveDevice, which drops a
    /// single device root. Returns whether the teardown took place.
    /// </summary>
    bool DestroyPlatformNavigator();
    /// <summary>
    /// Selects a device node identified by its name together with its displayed text, the same pair
    /// that UpdateNode uses to address and relabel a node.
    /// </summary>
    void SelectDevice(string nodeName, string nodeText);
    /// <summary>
    /// Returns the name of the selected device and hands back its displayed text through nodeText.
    /// Unlike SelectedDeviceName, which follows the current mouse position, this reports the
    /// selection.
    /// </summary>
    string SelectedDevice(out string nodeText);
  }

  /// <summary>
  /// 4th interface
  /// </summary>
  public interface IPlatformNavigator4 : IPlatformNavigator3
  {
    /// <summary>
    /// Applies a visual style to the tree-list, given by name as a string.
    /// </summary>
    void SetTreeListStyle(string style);
    /// <summary>
    /// Names the context menu entry that is treated as the default one, as opposed to ShowContext,
    /// which only displays the menu.
    /// </summary>
    void SetDefaultContextMenuEntry(string defaultEntry);
    /// <summary>
    /// Unlike SetImageList, which takes a bitmap and a flag choosing between the feature and state
    /// lists, this takes an image list object and binds it to the column given by name.
    /// </summary>
    void SetImageListByObject(object imageList, string columnName);
  }

  /// <summary>
  /// Contains the events the Platform Navigator fires.
  /// </summary>
  [ComVisible(true)]
  public enum PNEvents
  {
    /// <summary>
    ///See PN_UPDATE_PP description in Platform Navigator Reference.
    ///</summary>
    PN_UPDATE_PP = 1,
    /// <summary>
    ///See PN_RELEASE_RESOURCES description in Platform Navigator Reference.
    ///</summary>
    PN_RELEASE_RESOURCES = 2,
    /// <summary>
    ///See PN_SELECTED_ITEM description in Platform Navigator Reference.
    ///</summary>
    PN_SELECTED_ITEM = 3
  }
}
