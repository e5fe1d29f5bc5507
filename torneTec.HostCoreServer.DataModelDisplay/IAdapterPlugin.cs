using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DataModelDisplay
{
    /// <summary>The state of the configuration a display shows; the display passes it to its adapter plugins.</summary>
    public enum ConfigurationStatus
    {
    }

    /// <summary>A layout file (e.g. "embedded://Assembly:Resource") and the tree in it that a display shows.</summary>
    public struct LayoutStruct
    {
        public LayoutStruct(string layoutFile, string treeName)
        {
            LayoutFile = layoutFile;
            TreeName = treeName;
        }

        public string LayoutFile { get; }

        public string TreeName { get; }
    }

    /// <summary>
    /// Feeds a data-model display: the data-model contexts (by name) and the layouts that tell how
    /// to show them.
    /// </summary>
    public interface IAdapterPlugin
    {
        bool CanConfigure(object selectedItem);

        IEnumerable<LayoutStruct> Layouts { get; }

        IDictionary<string, IConsistentElement> Contexts { get; }

        void OnPropertyHide(IWorkingValue workingValue);

        void OnPropertyShow(IWorkingValue workingValue);

        string PreSelectionId { get; }

        bool TryGetPreSelectionId(object selectedItem, out string preSelectionId);

        string DisplayContext { get; }

        void OnConfigurationStatusChanged(ConfigurationStatus status);

        event EventHandler RefreshDisplay;
    }

    /// <summary>A node of a displayed tree; its label is the key of the data-model element it shows.</summary>
    public interface IAdapterTreeNode
    {
        string Label { get; }
    }

    /// <summary>A category (group of properties) of a display; <see cref="LayoutId"/> names its entry in the layout.</summary>
    public interface IAdapterCategory
    {
        string Label { get; }

        string LayoutId { get; }
    }
}
