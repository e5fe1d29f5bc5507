using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.DataTypes;

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>The kind of a navigator item (the tree's node types), with the older spellings.</summary>
    public enum ItemType
    {
        Generic = 0,
        Project = 1,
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
        dsNitTESTENV_ITEM = 11,
        ITTestSequence = 12,
        Sign = 13,
        Experiment = 14,
        ItemType_Experiment = Experiment,
        dsNitOPERATION = Experiment,
        Signal_Description_File = 15,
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
        styleNone = dsTxNone,
        dsTxBold = 1,
        dsTxItalic = 2,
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
        dsClrLightGray = 7,
    }

    /// <summary>View state of an item in the tree.</summary>
    [Flags]
    public enum ViewFlags
    {
        ItemIsSelected = 1,
        TreeExpanded = 2,
        ItemIsChecked = 4,
        ItemIgnoresCheckbox = 8,
    }

    public enum TreeExpandOptions
    {
        NAVT_EXPAND_NO = 0,
        NAVT_EXPAND_YES = 1,
        NAVT_EXPAND_COLLAPSE = 2,
        NAVT_EXPAND_ABOVE = 3,
    }

    public enum WizardType
    {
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

    public interface IUnknowns : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>A list of navigator items (selection, filter list).</summary>
    public interface IDSNavigatorItems : NavigatorItems
    {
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
    }

    public interface IDSNavigatorItem7 : IDSNavigatorItem6
    {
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
    }

    public interface IDSNavigatorItemDragDropSupport
    {
    }

    public interface IDSProjectExperimentSupport
    {
    }

    public interface IDSProjectExperimentSupport2 : IDSProjectExperimentSupport { }
    public interface IDSProjectExperimentSupport3 : IDSProjectExperimentSupport2 { }
    public interface IDSProjectExperimentSupport4 : IDSProjectExperimentSupport3 { }
    public interface IDSProjectExperimentSupport5 : IDSProjectExperimentSupport4 { }
    public interface IDSProjectExperimentSupport6 : IDSProjectExperimentSupport5 { }

    public interface IDSPEProperties
    {
    }

    public interface IDSPEProperties2 : IDSPEProperties { }
    public interface IDSPEProperties3 : IDSPEProperties2 { }
    public interface IDSPEProperties4 : IDSPEProperties3 { }

    public interface _ProjectExperiment
    {
    }

    public interface IDSComponentSupport
    {
    }

    /// <summary>The navigator control as the project experiment object sees it.</summary>
    public interface IProjectExperimentComponent
    {
    }

    /// <summary>The component side of the project experiment object.</summary>
    public interface IProjectExperimentComponentSupport
    {
    }
}
