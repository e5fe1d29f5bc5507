/*
 * Declares the .NET side of the navigator tree's COM-style contract: enums for item kinds, text
 * style, colour, view state, tree expansion and wizard or file handling, and the interfaces
 * through which the host, navigator items and component plugins call each other. Several enums
 * give one value more than one name, so code should compare values, not names. Numbered interfaces
 * form chains where each extends the one before, so an object implementing the highest version
 * also serves every call that takes a lower one. Everything here is declarations; all behaviour
 * lives in the implementers.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.DataTypes;
using torneTec.Common.Serialization;

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>The kind of a navigator item (the tree's node types), with the older spellings.</summary>
    public enum ItemType
    {
        /// <summary>
        /// Generic is 0, so an ItemType field that was never assigned reads as Generic.
        /// </summary>
        Generic = 0,
        Project = 1,
        /// <summary>
        /// An alias: dsNitPROJECT and Project are both 1, and Enum.ToString on 1 may return either
        /// name.
        /// </summary>
        dsNitPROJECT = Project,
        Directory = 2,
        Group = 3,
        ItemType_Group = Group,
        GeneralGroup = 4,
        ThematicGroup = 5,
        NavItemGroup = 6,
        RackFolder = 7,
        RackGroup = 8,
        WorkspaceGroup = 9,
        XilTestbench = 10,
        /// <summary>
        /// Not an alias: it has its own value, 11, between XilTestbench and ITTestSequence.
        /// </summary>
        dsNitTESTENV_ITEM = 11,
        ITTestSequence = 12,
        Sign = 13,
        Experiment = 14,
        ItemType_Experiment = Experiment,
        /// <summary>
        /// Experiment, ItemType_Experiment and dsNitOPERATION are all 14, three names for one kind.
        /// </summary>
        dsNitOPERATION = Experiment,
        Signal_Description_File = 15,
        /// <summary>
        /// SIGNAL_DESC is 16 and Signal_Description_File is 15, so these are two distinct kinds
        /// despite the similar names.
        /// </summary>
        SIGNAL_DESC = 16,
        Variable = 17,
        RawData = 18,
        MeasurementReplay = 19,
        ModelDevice = 20,
    }

    /// <summary>Text style of a navigator item; the three spellings of the type library's versions.</summary>
    public enum tagTextStyle
    {
        dsTxNone = 0,
        TEXTSTYLE_REGULAR = dsTxNone,
        /// <summary>
        /// TEXTSTYLE_REGULAR, styleNone and dsTxNone are all 0.
        /// </summary>
        styleNone = dsTxNone,
        dsTxBold = 1,
        dsTxItalic = 2,
        /// <summary>
        /// The styles are 1, 2 and 4, but the enum has no Flags attribute, so a combination such as
        /// bold plus italic (3) has no name and prints as a number.
        /// </summary>
        TEXTSTYLE_DOUBLEUNDERLINE = 4,
    }

    /// <summary>Text colour of a navigator item.</summary>
    public enum tagColorValue
    {
        dsClrBlack = 0,
        colorBlack = dsClrBlack,
        dsClrWhite = 1,
        dsClrRed = 2,
        dsClrGreen = 3,
        dsClrBlue = 4,
        dsClrYellow = 5,
        dsClrGray = 6,
        /// <summary>
        /// The colours are consecutive indexes 0 to 7, not bits, so they cannot be combined.
        /// </summary>
        dsClrLightGray = 7,
    }

    /// <summary>View state of an item in the tree.</summary>
    [Flags]
    public enum ViewFlags
    {
        /// <summary>
        /// Bits that combine: a selected and expanded item has ViewFlags 3 (1 | 2).
        /// </summary>
        ItemIsSelected = 1,
        TreeExpanded = 2,
        ItemIsChecked = 4,
        ItemIgnoresCheckbox = 8,
    }

    public enum TreeExpandOptions
    {
        /// <summary>
        /// Plain values 0 to 3, not bits.
        /// </summary>
        NAVT_EXPAND_NO = 0,
        NAVT_EXPAND_YES = 1,
        NAVT_EXPAND_COLLAPSE = 2,
        NAVT_EXPAND_ABOVE = 3,
    }

    public enum WizardType
    {
        /// <summary>
        /// Only one wizard purpose is declared, value 0.
        /// </summary>
        wizNewProject = 0,
    }

    public enum DataVersionRequirementStrength
    {
        dvrsOptional = 0,
        dvrsMandatory = 1,
    }

    public enum ArtifactHandlingType
    {
        ahtNone = 0,
    }

    public enum MissingFileHandlingType
    {
        mfhtNone = 0,
    }

    public enum SplitterOrientation
    {
        soHorizontal = 0,
        soVertical = 1,
    }

    /// <summary>
    /// Non-generic, so foreach yields object and each element needs a cast.
    /// </summary>
    public interface IUnknowns : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>A list of navigator items (selection, filter list).</summary>
    public interface IDSNavigatorItems : IEnumerable
    {
        int Count { get; }
        void Add(IDSNavigatorItem item, int position);
        int Find(IDSNavigatorItem item);
    }

    /// <summary>The projects of a root folder.</summary>
    public interface Projects : IEnumerable
    {
        int Count { get; }
    }

    public interface IDSNavigatorItem5 : IDSNavigatorItem
    {
    }

    public interface IDSNavigatorItem6 : IDSNavigatorItem5
    {
        NavigatorItems GetChildren();
        string GetInfoElement(string ElementName);
        NavigatorItems GetItems(IDSNavigatorItem Filter, int Flags, int Depth);

    }

    public interface IDSNavigatorItem7 : IDSNavigatorItem6
    {
        /// <summary>
        /// Writes the value that GetInfoElement, inherited from IDSNavigatorItem6, reads by the
        /// same element name.
        /// </summary>
        void SetInfoElement(string ElementName, string Value);
        void MoveTo(IDSNavigatorItem NewParent, int Position);
        ViewFlags ViewFlags { get; set; }
        /// <summary>
        /// TextMode, TextColor and ExtendedFlags are ints, so an enum value must be cast to int to
        /// assign them.
        /// </summary>
        int TextMode { get; set; }
        int TextColor { get; set; }
        int ExtendedFlags { get; set; }
        string ComponentName { get; }
        string ExternalSourcePath { get; }
        string HandledDocuments { get; }
        int Icon { get; set; }
        IDSNavigatorItem LinkedItem { get; }
        int Modified { get; }
        int OverlayImage { get; }
        int StateImage { get; set; }
        string Targets { get; set; }
        string TipText { get; }
        int UserDataLong { get; }
        object UserDataUnknown { get; }

    }

    public interface IDSReportCollector
    {
    }

    /// <summary>Events of a navigator item (connection point of the item).</summary>
    public interface IDSNavigatorItemEvents3
    {
    }

    public interface IDSProjectManagerEvents5 : IDSProjectManagerEvents4
    {
    }

    /// <summary>Events of the navigator view (connection point).</summary>
    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B04")]
    public interface IDSNavigatorViewEvents
    {
    }

    /// <summary>The host's callback into the navigator tree's owner.</summary>
    public interface INavigatorTreeCallback
    {
        int CanDrag(NavigatorItems Items);
        int CanDrop(NavigatorItems Items, IDSNavigatorItem DropTarget);
        int CanDropData(IDSNavigatorItem DropTarget, object Data);
        /// <summary>
        /// Reports only through the out ErrorMessage; every C# implementation must assign it before
        /// returning.
        /// </summary>
        void CanSaveAsProject(IDSNavigatorItem Project, string Name, string Root, out string ErrorMessage);
        /// <summary>
        /// Gives two results: the int return and the out Handled flag, both of which an implementer
        /// must supply.
        /// </summary>
        int DoDrop(NavigatorItems Items, IDSNavigatorItem DropTarget, int ShowContextMenu, double X, double Y, out int Handled);
        int DoDropData(IDSNavigatorItem DropTarget, object Data, int ShowContextMenu, double X, double Y);
        int ExecuteDefaultCommand(IDSNavigatorItem Item);
        void GainFocus(NavigatorItems SelectedItems);
        void LoseFocus(NavigatorItems SelectedItems);
        void GetDataIdentifier(IDSNavigatorItem DropTarget, out string DataIdentifier);
        int HandleContextCommandShortcuts(NavigatorItems Items, uint Message, uint WParam, int LParam);
        void ItemClicked(IDSNavigatorItem Item, short FirstSelection);
        void NotifyCheckedStateChanged(int CheckedCount, IDSNavigatorItem Item);
        void NotifySelectedStateChanged(int SelectedCount, IDSNavigatorItem Item);
        void NotifySelection(NavigatorItems SelectedItems);
        void ProvideCommandsForSelectedItems(NavigatorItems SelectedItems, double X, double Y);
        void RemoveItems(NavigatorItems Items);
        void ToggleDebugView();
        void UpdateSplitterOrientation(short Orientation);
        void UpdateSplitterPosition(int Position);
        void UpdateSplitterPositionTarget(short Target);

    }

    public interface IDSNavigatorItemDragDropSupport
    {
        void ItemDropped(IDSNavigatorItem DragSource, IDSNavigatorItem DropTarget, int Action);
        /// <summary>
        /// All three out parameters must be assigned by any implementation, even when no menu is
        /// offered.
        /// </summary>
        void ProvideDropContextMenu(IDSNavigatorItem DragSource, IDSNavigatorItem DropTarget, out IStrings commands, out ILongs IDs, out int Default);

    }

    public interface IDSProjectExperimentSupport
    {
    }

    /// <summary>
    /// Versions 2 to 5 add no members; all members sit on version 6, and because each extends the
    /// one before, a version 6 object can be passed wherever the base interface is taken, as in
    /// IDSComponentSupport.AddComponent.
    /// </summary>
    public interface IDSProjectExperimentSupport2 : IDSProjectExperimentSupport { }
    public interface IDSProjectExperimentSupport3 : IDSProjectExperimentSupport2 { }
    public interface IDSProjectExperimentSupport4 : IDSProjectExperimentSupport3 { }
    public interface IDSProjectExperimentSupport5 : IDSProjectExperimentSupport4 { }
    public interface IDSProjectExperimentSupport6 : IDSProjectExperimentSupport5
    {
        int CanHandleFile(string FileName, IDSNavigatorItem ParentItem);
        int InsertItem(IDSNavigatorItem Item, IDSNavigatorItem ParentItem, int Flags);
        int RemoveItem(IDSNavigatorItem Item);
        void ReloadItemData(IDSNavigatorItem Item);
        void ProvideCommands(IDSNavigatorItem Item, out IStrings Commands, out ILongs IDs, out ILongs Keys, out int Default);
        void Command(IDSNavigatorItem Item, int CommandID);
        IStrings QueryImplicitlyDependentFiles(IDSNavigatorItem Item);
        void SaveItemData(IDSNavigatorItem Item);
        int ReleaseFileForExternalUse(string FileName);
        /// <summary>
        /// Experiment and project information each have a Save and a Read member taking the same
        /// IDSSerialize stream type.
        /// </summary>
        void SaveExperimentInformation(IDSSerialize Stream);
        void ReadExperimentInformation(IDSSerialize Stream);
        void SaveProjectInformation(IDSSerialize Stream);
        void ReadProjectInformation(IDSSerialize Stream);
        void GetReportContentProviders(out IStrings DisplayNames, out IStrings Settings);
        string EditReportSettings(string DisplayName);
        void CreateReport(string DisplayName, IDSReportCollector ReportStream);
        void ProvideWizardPages(WizardType Purpose, out IUnknowns PPGObjects, out ILongs Priorities);
        void ProvideCommandsMultipleItems(IUnknowns Items, out IStrings Commands, out ILongs IDs, out ILongs Keys, out int Default);
        void CommandMultipleItems(IUnknowns Items, int CommandID);
        int UpdateItem(IDSNavigatorItem Item);
        ArtifactHandlingType AddArtifacts(IDSNavigatorItem Item);
        MissingFileHandlingType HandleMissingFile(IDSNavigatorItem Item);
        void ActivateItemByName(string ItemName);
        /// <summary>
        /// Returns a plain string array, while the other list results use IStrings or ILongs.
        /// </summary>
        string[] GetOpenDocumentKeys();
    }

    public interface IDSPEProperties
    {
    }

    public interface IDSPEProperties2 : IDSPEProperties
    {
        IStrings ProjectRootDirs { get; set; }
    }
    public interface IDSPEProperties3 : IDSPEProperties2
    {
        /// <summary>
        /// Typed int rather than bool, as are UseProjectFilter and the int results elsewhere in
        /// these interfaces.
        /// </summary>
        int AutoLoadMruExperiment { get; set; }
    }
    public interface IDSPEProperties4 : IDSPEProperties3
    {
        /// <summary>
        /// Returns two values: the int result and the out pVal.
        /// </summary>
        int GetAutoSaveSettings(out int pVal);
        int UseProjectFilter { get; set; }
    }

    public interface _ProjectExperiment
    {
    }

    public interface IDSComponentSupport
    {
        /// <summary>
        /// Takes the base interface, so any version of the support chain can be registered under a
        /// component name.
        /// </summary>
        void AddComponent(string componentName, IDSProjectExperimentSupport projectExperimentSupport);
        void AddDragDropSupport(string componentName, IDSNavigatorItemDragDropSupport dragDropSupport);
        void SetConverterMessage(string messageExtension);

    }

    /// <summary>The navigator control as the project experiment object sees it.</summary>
    public interface IProjectExperimentComponent
    {
    }

    /// <summary>The component side of the project experiment object.</summary>
    public interface IProjectExperimentComponentSupport
    {
        /// <summary>
        /// The window handle is passed as an int.
        /// </summary>
        void SetComponentSupport(object Control, object Application, int WindowHandle);
        void StartupCompleted();
        void ConnectToOtherComponents();
        void DisconnectFromOtherComponents();
        void InsertGuiElements();
        void RemoveGuiElements();
        /// <summary>
        /// The implementer answers the request through the out Cancel value, which it must always
        /// assign.
        /// </summary>
        void ShutdownRequest(out int Cancel);

    }
}

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>Index of an item's image in the icon list the server hands the tree (one per item type).</summary>
    public enum NavigatorItemIcon
    {
        /// <summary>
        /// Takes its value from ItemType.NavItemGroup, so the icon index for a group is 6, the same
        /// number as that item kind.
        /// </summary>
        TreeItemGroup = ItemType.NavItemGroup,
    }
}
