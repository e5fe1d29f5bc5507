using System;
using System.Runtime.InteropServices;

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>The flags of a navigator item (IDSNavigatorItem.Flags).</summary>
    [Flags]
    public enum ItemFlags
    {
        FlagIsHidden = 0x1,
        FlagIsNotEnabled = 0x2,
        FlagIsFaded = 0x4,
        FlagIsDeletableByUser = 0x8,
        FlagIsMultiselectable = 0x10,
        FlagIsReferenced = 0x20,
        FlagIsBeingDeleted = 0x40,
        ProjectItemIsLink = 0x80,
        RackGroupItemIsActive = 0x100,
        TipDlgExitButtonOnly = 0x200,
    }

    /// <summary>The extended flags of a navigator item (IDSNavigatorItem7.ExtendedFlags).</summary>
    [Flags]
    public enum ExtendedItemFlags
    {
        IsCheckable = 0x1,
        IsChecked = 0x2,
        IsGroupable = 0x4,
        IsNotActive = 0x8,
        IsReadOnly = 0x10,
        IsToBeDeleted = 0x20,
        TipDlgAlways = 0x40,
        TipDlgNoExitButton = 0x80,
    }

    /// <summary>The overlay icons the navigator draws over an item's icon.</summary>
    public enum ENavigatorItemOverlayIcons
    {
        None = 0,
        Referenced = 1,
        LinkedItem = 2,
        ReferenceToExternalResource = 3,
    }

    /// <summary>Events of a navigator item (connection point of the item).</summary>
    [Guid("6D3B2B40-7C1F-4E0E-9E52-4B0E8A2D5B06")]
    public interface IDSNavigatorItemEvents
    {
    }
}
