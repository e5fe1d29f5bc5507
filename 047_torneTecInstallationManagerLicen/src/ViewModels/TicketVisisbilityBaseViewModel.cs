/*
 * Builds a fixed set of eighteen boolean toggles, one for each ticket field a view can show or
 * hide, and gives every toggle a starting value of true. Each toggle is created once in the
 * constructor, kept in its own get-only property and added to PropertyItems, which is the list the
 * view binds to. The same instances sit in both places, so a change made through either route
 * affects the same object. ResetCommand forwards to the abstract Reset, and each derived ticket
 * manager decides what Reset restores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using torneTec.InstallationManager.ViewModels;
using Prism.Commands;

namespace torneTec.InstallationManager.Licensing.ViewModels
{
    /// <summary>
    /// Base-class for ease-of-use tickets
    /// All Ticket manager, which support a simple/extended selection must derive from this class and implement the Reset method.
    /// </summary>
    public abstract class TicketVisisbilityBaseViewModel : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets the property items. Needed for the view
        /// </summary>
        /// <value>The list of property items.</value>
        public List<BoolPropertyViewModel> PropertyItems { get; } = new List<BoolPropertyViewModel>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketVisisbilityBaseViewModel"/> class.
        /// </summary>
        protected TicketVisisbilityBaseViewModel()
        {
            // Each create-and-add pair sets its toggle's position in PropertyItems. That order
            // differs from the order the properties are declared below (MaintenancePeriodEnd, for
            // example, is declared fifth but added twelfth). Moving a pair reorders the list the
            // view shows. The first argument always matches the name of the property being
            // assigned.
            LicenseName = new BoolPropertyViewModel("LicenseName", true, "License Name");
            PropertyItems.Add(LicenseName);

            Id = new BoolPropertyViewModel("Id", true, "License ID");
            PropertyItems.Add(Id);

            SupportedLicenseTransfer = new BoolPropertyViewModel("SupportedLicenseTransfer", true,
                "Supported Action");
            PropertyItems.Add(SupportedLicenseTransfer);

            LicenseState = new BoolPropertyViewModel("LicenseState", true, "License State");
            PropertyItems.Add(LicenseState);

            ConfirmationState = new BoolPropertyViewModel("ConfirmationState", true, "Confirmation State");
            PropertyItems.Add(ConfirmationState);

            CurrentContainer = new BoolPropertyViewModel("CurrentContainer", true, "Current CmContainer");
            PropertyItems.Add(CurrentContainer);

            RecentContainer = new BoolPropertyViewModel("RecentContainer", true, "Previous CmContainer");
            PropertyItems.Add(RecentContainer);

            SupportedTargetContainerTypeNames = new BoolPropertyViewModel("SupportedTargetContainerTypeNames", true,
                "Supported CmContainerTypes");
            PropertyItems.Add(SupportedTargetContainerTypeNames);

            Identification = new BoolPropertyViewModel("Identification", true, "Ticket Id");
            PropertyItems.Add(Identification);

            Accessibility = new BoolPropertyViewModel("Accessibility", true, "Accessibility");
            PropertyItems.Add(Accessibility);

            LicenseQuantity = new BoolPropertyViewModel("LicenseQuantity", true, "License Quantity");
            PropertyItems.Add(LicenseQuantity);

            MaintenancePeriodEnd = new BoolPropertyViewModel("MaintenancePeriodEnd", true, "Maintenance End");
            PropertyItems.Add(MaintenancePeriodEnd);

            ProductCode = new BoolPropertyViewModel("ProductCode", true, "Product Code");
            PropertyItems.Add(ProductCode);

            LingerTime = new BoolPropertyViewModel("LingerTime", true, "Linger Time");
            PropertyItems.Add(LingerTime);

            ExpirationDate = new BoolPropertyViewModel("ExpirationDate", true, "Expiration Date");
            PropertyItems.Add(ExpirationDate);

            UsagePeriod = new BoolPropertyViewModel("UsagePeriod", true, "Usage Period");
            PropertyItems.Add(UsagePeriod);

            RequiredWibuKeyId = new BoolPropertyViewModel("RequiredWibuKeyId", true, "Required WibuKey ID");
            PropertyItems.Add(RequiredWibuKeyId);

            CustomInfo = new BoolPropertyViewModel("CustomInfo", true, "Additional Info");
            PropertyItems.Add(CustomInfo);


            // The command is created last and is given no can-execute delegate, so Prism treats it
            // as always executable. The constructor only wraps Reset here and never calls it, so
            // derived overrides are not run before their own constructors finish.
            ResetCommand = new DelegateCommand((Reset));
        }

        #endregion

        #region Properties

        /// <summary>
        /// These properties have no setter, so each toggle instance is fixed for the object's
        /// lifetime. A derived Reset can change a toggle's state but cannot replace the toggle
        /// itself.
        /// </summary>
        public BoolPropertyViewModel LicenseName { get; }

        public BoolPropertyViewModel Id { get; }

        public BoolPropertyViewModel SupportedLicenseTransfer { get; }

        public BoolPropertyViewModel LicenseState { get; }

        public BoolPropertyViewModel MaintenancePeriodEnd { get; }

        public BoolPropertyViewModel ConfirmationState { get; }

        public BoolPropertyViewModel CurrentContainer { get; }

        public BoolPropertyViewModel RecentContainer { get; }

        public BoolPropertyViewModel SupportedTargetContainerTypeNames { get; }

        public BoolPropertyViewModel Accessibility { get; }

        public BoolPropertyViewModel LicenseQuantity { get; }

        public BoolPropertyViewModel UsagePeriod { get; }

        public BoolPropertyViewModel ExpirationDate { get; }

        public BoolPropertyViewModel RequiredWibuKeyId { get; }

        public BoolPropertyViewModel Identification { get; }

        public BoolPropertyViewModel CustomInfo { get; }

        public BoolPropertyViewModel ProductCode { get; }

        public BoolPropertyViewModel LingerTime { get; }

        public ICommand ResetCommand { get; }

        /// <summary>
        /// This is a constant true that does not depend on the state of any toggle.
        /// </summary>
        public bool SupportsResetCommand => true;

        #endregion

        #region Methods

        /// <summary>
        /// In this class, Reset is reached only through ResetCommand. An override should leave
        /// PropertyItems in a state the view can still show.
        /// </summary>
        protected  abstract void Reset();

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Supports the emit mechanism for sending notifications about changes of property values.
        /// </summary>
        /// <param name="propertyName">The name of the property which did change. 
        /// For C#-compilers, this argument must be omitted.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional invoke makes the call do nothing when no handler is attached.
            // When this is called from a property without an argument, CallerMemberName supplies
            // that property's name. Nothing in this class calls it itself, so any change
            // notification must come from a derived class.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
