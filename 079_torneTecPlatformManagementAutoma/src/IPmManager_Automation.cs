/*
 * Defines the scripting-facing COM automation surface for platform management: dispatch-only
 * interfaces for the GSI, IMC, IPE and IO platforms, their settings, overlay elements and
 * inventory data, and the K-Line vendor, interface and channel hierarchy. Every interface is
 * ComVisible and IDispatch-only, so clients bind late by member name rather than through a vtable.
 * Most members carry a MethodOrigin attribute naming an internal interface type, so one automation
 * interface gathers members from several internal ones. Objects form a navigable tree: a platform
 * hands out settings and selection objects, collections hand out items through Item, and K-Line
 * vendors lead to interfaces, which lead to channels.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// This interface provides access to the general settings concerning the GSI Communication
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIGeneralSettings
    {
        /// <summary>
        /// This member is tied to the GSI-specific internal settings interface, while the next four
        /// come from the generic calibration-platform settings interface, so this interface merges
        /// both sources into one script object.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIGeneralSettingsInternal))]
        bool LimitCalibrationAccess { [Description("")] get; set; }


        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool ConfirmAutomaticPageSwitch { [Description("")] get; set; }


        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool VerifyPageConsistency { [Description("")] get; set; }


        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        InitialPageType InitialPage { [Description("")] get; set; }


        [MethodOrigin(typeof(IPmCalibrationPlatformGeneralSettingsInternal))]
        bool CrossRead { [Description("")] get; set; }


        /// <summary>
        /// Works with StartOnlineCalibrationBehavior below: a script can ask whether a given
        /// behavior is supported before assigning that property.
        /// </summary>
        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);


        [MethodOrigin(typeof(IPmStartOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }


        /// <summary>
        /// Works with ResumeOnlineCalibrationBehavior below in the same way as the start pair
        /// above; both resume members and AutomaticReconnectBehavior are tied to the same internal
        /// resume-settings interface.
        /// </summary>
        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);


        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }


        [MethodOrigin(typeof(IPmResumeOnlineCalibrationBehaviorSettings))]
        AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }


        /// <summary>
        /// Unlike the earlier properties here, this one and the behavior properties above carry no
        /// Description attribute on their accessors.
        /// </summary>
        [MethodOrigin(typeof(IPmDisplayStatusInformationSupportingPlatform))]
        bool DisplayStatusInformation { get; set; }
    }

    /// <summary>
    /// This interface provides read access to the settings of the Platform's OverlayElements.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIOverlayElement
    {
        /// <summary>
        /// Every member of an overlay element is get-only, so scripts can inspect an element but
        /// cannot change it through this interface.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIOverlayElementInternal))]
        string Name { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIOverlayElementInternal))]
        bool Assigned { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIOverlayElementInternal))]
        int Size { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIOverlayElementInternal))]
        int StartAddress { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIOverlayElementInternal))]
        int EndAddress { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides read access to the settings of the Platform's OverlayElements.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIOverlayElements
    {
        /// <summary>
        /// A GetEnumerator method returning IEnumerator is exported by COM interop as the standard
        /// new-enum member, which lets script clients iterate the collection with For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIOverlayElementsInternal))]
        [Description("")]
        IEnumerator GetEnumerator();



        /// <summary>
        /// Index is typed as object so a script can pass any VARIANT; which kinds of key are
        /// accepted is left to the implementing object.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIOverlayElementsInternal))]
        [Description("")]
        IPmGSIOverlayElement Item(
            object Index);


        /// <summary>
        /// Count carries a Description attribute on both the property and its getter.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIOverlayElementsInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides access to the overlay management settings of the GSI platform
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIOverlayManagement
    {
        /// <summary>
        /// Read-write switch for overlay management; the overlay element collection below is
        /// get-only.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIOverlayManagementInternal))]
        bool UseOverlayManagement { [Description("")] get; set; }


        /// <summary>
        /// Returns the collection object itself; scripts enumerate it or call Item on it rather
        /// than replacing it.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIOverlayManagementInternal))]
        IPmGSIOverlayElements OverlayElements { [Description("")] get; }
    }

    /// <summary>
    /// Interface class for the GSI Platform object
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmGSIPlatform
    {
        /// <summary>
        /// The GSI platform exposes an IPmMeInterfaceSelection here, while the IMC and IPE
        /// platforms expose an IPmCANInterfaceSelection under the same name, so scripts cannot
        /// assume the same members behind InterfaceSelection on every platform.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIPlatformInternal))]
        IPmMeInterfaceSelection InterfaceSelection { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIPlatformInternal))]
        IPmGSIOverlayManagement OverlayManagement { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIPlatformInternal))]
        IPmGSIGeneralSettings GeneralSettings { [Description("")] get; }


        [MethodOrigin(typeof(IPmImageSupportingPlatform))]
        string ECUImageFullPath { [Description("Gets the path to the ECU image file")] get; }


        /// <summary>
        /// None of the platform interfaces declares a base interface, so shared members such as
        /// Connect, Disconnect, Name and ConnectionState are declared again in IPmGSIPlatform,
        /// IPmIMCPlatform and IPmIPEPlatform; a change to one copy has to be repeated in the
        /// others.
        /// </summary>
        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Connect();


        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Disconnect();


        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }


        /// <summary>
        /// The current and the proposed calibration state are separate get-only properties with
        /// their own types.
        /// </summary>
        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformCalibrationState CalibrationState { [Description("TODO: Add scripting description here.")] get; }


        [MethodOrigin(typeof(IPmCalibrationPlatform))]
        PlatformProposedCalibrationState ProposedCalibrationState { [Description("TODO: Add scripting description here.")] get; }


        [MethodOrigin(typeof(IPmHotPlugPlatform))]
        PlugState PlugState { [Description("Returns the platform's plug state")] get; }


        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }


        [MethodOrigin(typeof(IPmMemorySegmentSupportingPlatform))]
        IPmMemorySegments MemorySegments { [Description("")] get; }


        /// <summary>
        /// Three EPK strings are exposed side by side: EPK_ECU from the GSI ECU information
        /// interface, and EPK_Image and EPK_A2L from the base ECU information interface.
        /// </summary>
        [MethodOrigin(typeof(IPmGSIECUInformationInternal))]
        GSIState ECUState { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIECUInformationInternal))]
        string EPK_ECU { [Description("")] get; }


        [MethodOrigin(typeof(IPmGSIECUInformationInternal))]
        PageConcept PageConcept { [Description("")] get; }


        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_Image { [Description("")] get; }


        [MethodOrigin(typeof(IPmECUInformationBaseInternal))]
        string EPK_A2L { [Description("")] get; }


        /// <summary>
        /// Both variable description members are typed as object, so scripts receive a VARIANT
        /// whose contents this interface does not fix.
        /// </summary>
        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }


        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }
    }

    /// <summary>
    /// Interface class for the IMC Platform object
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmIMCPlatform
    {
        /// <summary>
        /// The IMC platform exposes CAN-based selection, CAN settings and DAQ settings in place of
        /// the GSI overlay and general settings objects.
        /// </summary>
        [MethodOrigin(typeof(IPmIMCPlatformInternal))]
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }


        [MethodOrigin(typeof(IPmIMCPlatformInternal))]
        IPmCANSettings CANSettings { [Description("")] get; }


        [MethodOrigin(typeof(IPmIMCPlatformInternal))]
        IPmCANbasedDAQSettings DAQSettings { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Connect();


        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Disconnect();


        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }


        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }


        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }


        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides access to the settings of the IO
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("IPmIOPlatform Interface")]
    public interface IPmIOPlatform
    {

        #region IPmIOPlatform properties

        /// <summary>
        /// The IO platform members have no MethodOrigin attribute and are all get-only.
        /// </summary>
        string Name { [Description("")] get; }

        string DisplayName { [Description("")] get; }

        /// <summary>
        /// Uses IOPlatformType rather than the PlatformType returned by the other platform
        /// interfaces.
        /// </summary>
        IOPlatformType Type { get; }

        string SerialNumber { get; }

        string BoardRevision { get; }

        /// <summary>
        /// A property named Description can sit beside uses of DescriptionAttribute because, inside
        /// attribute brackets, C# looks the name up as an attribute type, not as this member.
        /// </summary>
        string Description { get; }

        #endregion

    }

    /// <summary>
    /// Collection of IO platforms; unlike the other collections here, it declares its members
    /// without MethodOrigin attributes.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("IPmIOPlatforms Interface")]
    public interface IPmIOPlatforms
    {
        #region IPmIOPlatforms properties

        /// <summary>
        /// The Description text is attached to the getter, where the other collections leave it
        /// empty.
        /// </summary>
        int Count { [Description("Returns the number of IO platforms in the collection.")] get; }

        #endregion

        #region IPmIOPlatforms methods
        /// <summary>
        /// Exported as the standard new-enum member, which enables For Each over the IO platforms
        /// from scripts.
        /// </summary>
        [Description("Returns an enumerator for the IO platforms")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// The return is declared as object but marshaled as an IDispatch pointer, so script
        /// clients receive a dispatchable object instead of a generic VARIANT.
        /// </summary>
        [Description("Returns the item specified by Index. Index may be an integer or string value.")]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item(object Index);

        /// <summary>
        /// Lets a script test for a name before calling Item with that name.
        /// </summary>
        [Description("Checks if an IO platform with the given name is in the collection")]
        bool Contains(string ioPlatformName);

        #endregion
    }

    /// <summary>
    /// Interface class for the IPE2 Platform object
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmIPEPlatform
    {
        /// <summary>
        /// The IPE platform declares the same members, with the same types and origins, as the IMC
        /// platform.
        /// </summary>
        [MethodOrigin(typeof(IPmIPEPlatformInternal))]
        IPmCANInterfaceSelection InterfaceSelection { [Description("")] get; }


        [MethodOrigin(typeof(IPmIPEPlatformInternal))]
        IPmCANSettings CANSettings { [Description("")] get; }


        [MethodOrigin(typeof(IPmIPEPlatformInternal))]
        IPmCANbasedDAQSettings DAQSettings { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Connect();


        [MethodOrigin(typeof(IPmBasePlatform))]
        [Description("")]
        void Disconnect();


        [MethodOrigin(typeof(IPmBasePlatform))]
        string Name { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        string DisplayName { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        ConnectionState ConnectionState { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        Capabilities Capabilities { [Description("")] get; }


        [MethodOrigin(typeof(IPmBasePlatform))]
        PlatformType Type { [Description("")] get; }


        [MethodOrigin(typeof(IPmMeasurementPlatform))]
        MeasurementState MeasurementState { [Description("")] get; }


        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object VariableDescriptions { [Description("")] get; }


        [MethodOrigin(typeof(IPmVariableDescriptionSupportingPlatform))]
        object ActiveVariableDescription { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides read access to the version information of internal modules.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmInventoryInformation
    {
        /// <summary>
        /// Both inventory values are get-only strings without Description attributes;
        /// XMLInventoryInformation returns the data as one XML string.
        /// </summary>
        [MethodOrigin(typeof(IPmInventoryInformationInternal))]
        string XMLInventoryInformation { get; }


        [MethodOrigin(typeof(IPmInventoryInformationInternal))]
        string ModuleVersion { get; }
    }

    /// <summary>
    /// Interface class for a K-Line channel.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineChannel
    {
        /// <summary>
        /// Select is the only method on a channel; the other members are get-only.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineChannelInternal))]
        [Description("")]
        void Select();


        /// <summary>
        /// Points back to the owning K-Line interface, whose Channels property leads to the
        /// channels again, so the object graph contains a cycle.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineChannelInternal))]
        IPmKLineInterface Interface { [Description("")] get; }


        /// <summary>
        /// Index of the controller on the owning interface.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineChannelInternal))]
        int ControllerIndex { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides read access to the list of K-Line channels.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineChannels
    {
        /// <summary>
        /// Exported as the new-enum member so scripts can iterate the K-Line channels with For
        /// Each.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineChannelsInternal))]
        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Index is an object so a script can pass any VARIANT key; which key types are accepted is
        /// left to the implementing object.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineChannelsInternal))]
        [Description("")]
        IPmKLineChannel Item(
            object Index);


        [MethodOrigin(typeof(IPmKLineChannelsInternal))]
        int Count { [Description("")] get; }
    }

    /// <summary>
    /// Interface class for a K-Line interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterface
    {
        [MethodOrigin(typeof(IPmKLineInterfaceInternal))]
        string Name { [Description("")] get; }


        [MethodOrigin(typeof(IPmKLineInterfaceInternal))]
        string SerialNumber { [Description("")] get; }


        /// <summary>
        /// Leads from an interface to its vendor, which in turn lists its available interfaces
        /// through AvailableInterfaces.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceInternal))]
        IPmKLineInterfaceVendor Vendor { [Description("")] get; }


        /// <summary>
        /// Get-only flag exposed beside the read-write UserIdentifier below.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceInternal))]
        bool FlashUserIdentifierSupported { [Description("")] get; }


        /// <summary>
        /// The Description attribute is attached only to the getter; the setter is exposed without
        /// one.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceInternal))]
        string UserIdentifier { 
            [Description("")]
            get;
            set; }

        /// <summary>
        /// Channels of this interface, as the same IPmKLineChannels collection type used for
        /// AvailableChannels in the selection object.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceInternal))]
        IPmKLineChannels Channels { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides the K-Line channel selection.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceSelection
    {
        /// <summary>
        /// Read-write switch; the selected channel, vendor list and available channels below are
        /// get-only objects.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceSelectionInternal))]
        bool AutomaticAssignment { 
            [Description("")]
            get;
            set; }

        /// <summary>
        /// Returned as IPmKLineSelectedChannel, a type distinct from the IPmKLineChannel items in
        /// the channel collections.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceSelectionInternal))]
        IPmKLineSelectedChannel SelectedChannel { [Description("")] get; }


        [MethodOrigin(typeof(IPmKLineInterfaceSelectionInternal))]
        IPmKLineInterfaceVendors Vendors { [Description("")] get; }


        [MethodOrigin(typeof(IPmKLineInterfaceSelectionInternal))]
        IPmKLineChannels AvailableChannels { [Description("")] get; }
    }

    /// <summary>
    /// Interface class for a K-Line vendor.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceVendor
    {
        [MethodOrigin(typeof(IPmKLineInterfaceVendorInternal))]
        string Name { [Description("")] get; }


        /// <summary>
        /// Each vendor supplies its own offline configuration object and its own list of available
        /// interfaces.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceVendorInternal))]
        IPmKLineOfflineConfiguration OfflineConfiguration { [Description("")] get; }


        [MethodOrigin(typeof(IPmKLineInterfaceVendorInternal))]
        IPmKLineInterfaces AvailableInterfaces { [Description("")] get; }
    }

    /// <summary>
    /// This interface provides read access to the list of K-Line vendors.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmKLineInterfaceVendors
    {
        /// <summary>
        /// Exported as the new-enum member so scripts can iterate the vendors with For Each.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceVendorsInternal))]
        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Takes a vendor name as a string, so a script can test for a vendor before calling Item
        /// with that name.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceVendorsInternal))]
        [Description("")]
        bool Contains(
            string Vendor);

        /// <summary>
        /// Index is typed as object so a script can pass any VARIANT key; accepted key kinds depend
        /// on the implementing object.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceVendorsInternal))]
        [Description("")]
        IPmKLineInterfaceVendor Item(
            object Index);


        /// <summary>
        /// As in the overlay element collection, Count carries a Description attribute on both the
        /// property and its getter.
        /// </summary>
        [MethodOrigin(typeof(IPmKLineInterfaceVendorsInternal))]
        [Description("")]
        int Count { [Description("")] get; }
    }
}
