using System.Runtime.InteropServices;

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    /// <summary>The device tree a device offers the platform navigator: its nodes, their attributes and context menus.</summary>
    [ComImport]
    [Guid("6E0D5E3A-2B8C-4C35-9E8A-3A5C2F9D1B01")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INavigatorNodes
    {
        /// <summary>The first root node; index -1 or an empty name when there is none.</summary>
        void GetFirstRootNode(ref long index, ref string nodeName);
        void GetNextRootNode(ref long index, ref string nodeName);
        void GetFirstSubNode(string nodeName, ref long index, ref string subNodeName);
        void GetNextSubNode(string parentNodeName, ref long index, ref string subNodeName);
        void GetNodeText(string nodeName, out string text);
        void GetNodeTreeIcon(string nodeName, out int imageIndex);
        void GetNodeStateOverlay(string nodeName, out int imageIndex);
        void GetNodeAttribute(string nodeName, int attributeId, ref object value);

        /// <summary>The first menu item id of the node's context menu; -1 when there is none.</summary>
        void GetFirstMenuItem(string nodeName, ref int menuId);
        void GetNextMenuItem(string nodeName, ref int menuId);
        void GetFirstSubMenuItem(string nodeName, int menuId, ref int subMenuId);
        void GetMenuItemAttribute(string nodeName, int menuId, int attributeId, ref object value);
        void CallMenuItemHandler(string nodeName, int menuId, ref object deviceName, ref object view, ref object oldValue, ref object icon);
    }

    /// <summary>Named properties of a device node.</summary>
    [ComImport]
    [Guid("6E0D5E3A-2B8C-4C35-9E8A-3A5C2F9D1B02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeviceProperties2
    {
        void GetProperty(string name, out object value);
    }

    /// <summary>The state of a device (error level, state, status).</summary>
    [ComImport]
    [Guid("6E0D5E3A-2B8C-4C35-9E8A-3A5C2F9D1B03")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeviceState2
    {
        void GetState(int stateId, out object value);
    }

    /// <summary>A device object handed as a node's device handle.</summary>
    [ComImport]
    [Guid("6E0D5E3A-2B8C-4C35-9E8A-3A5C2F9D1B04")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _Device
    {
    }

    /// <summary>Attribute ids of GetNodeAttribute.</summary>
    public enum NodeAttributes
    {
        eDeviceHandle = 1,
        eFontStyle = 2,
        eFontColor = 3,
        eNodeToolTip = 4,
    }

    public enum Axd2_TreeStyle
    {
        ADA_TS_EXPANDED = 5,
    }

    public enum Axd2_ColumnVisibility
    {
        ADA_CV_NAME = 1,
        ADA_CV_OVERLAY = 2,
        ADA_CV_ACTIVATE = 4,
        ADA_CV_EXPERIMENT = 8,
    }

    /// <summary>Attribute ids of GetMenuItemAttribute.</summary>
    public enum Axd2_MenuAttr
    {
        ADA_ITEM_TEXT = 1,
        ADA_ITEM_ENABLE = 2,
        ADA_ITEM_TYPE = 3,
        ADA_ITEM_STYLE = 4,
        ADA_ITEM_ICON = 5,
        ADA_ITEM_CLEARING = 6,
    }

    public enum Axd2_MenuType
    {
        ADA_MENU_ITEM = 0,
        ADA_MENU_SEPARATOR = 1,
    }

    public enum Axd2_MenuStyle
    {
        ADA_MENU_NORMAL = 0,
        ADA_MENU_BOLD = 1,
    }

    /// <summary>What the navigator releases and refreshes around a menu handler.</summary>
    public enum Axd2_MenuClearing
    {
        ADA_CLEARING_CURRENT = 0,
        ADA_CLEARING_ALL = 1,
        ADA_CLEARING_BOTH = 2,
    }

    public enum Axd2GetState
    {
        ADST_STATE = 0,
        ADST_STATUS = 1,
        ADST_ERROR_LEVEL = 2,
    }

    public enum Axd2State
    {
        ADS_READ_ONLY = 1,
        ADS_NO_RESPONSE = 2,
    }

    public enum Axd2ErrorLevel
    {
        ADLE_NONE = 0,
        ADLE_WARNING = 1,
        ADLE_ERROR = 2,
    }
}
