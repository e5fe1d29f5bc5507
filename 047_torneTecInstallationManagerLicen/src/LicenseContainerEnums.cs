namespace torneTec.InstallationManager.Licensing
{
    /// <summary>
    /// Specifies the type of license migration. 
    /// </summary>
    public enum MigrationType
    {
        /// <summary>
        /// WibuBox is replaced by CmDongle for the UFC license model.
        /// </summary>
        WibuBoxToCmDongleUfc,
        /// <summary>
        /// Product-specific CmDongle is replaced by non-specific CmDongle UFC for the UFC 3.0 license model.
        /// </summary>
        CmDongleNonUfcToCmCongleUfc,
        /// <summary>
        /// WibuBox is deactivated for application usage (e.g. by ConfigurationDesk).
        /// </summary>
        WibuBoxDeactivation
    }

    /// <summary>
    /// Specifies where the license information is gathered from.
    /// </summary>
    public enum TicketIdInputMode
    {
        /// <summary>
        /// The tickets are specified explicitly (i.e. in a text box or tooltip).
        /// </summary>
        Explicit,
        /// <summary>
        /// The tickets are stored in a license container at the local or in the lan machine.
        /// </summary>
        DirectContainerAccess,
        /// <summary>
        /// The tickets are stored in a file-based license container.
        /// </summary>
        FileBasedContainerAccess,
        /// <summary>
        /// The tickets are stored in an implicit file-based license container; i.e. the ticket ids
        /// are stored in a predefined file.
        /// </summary>
        ImplicitFileBasedContainerAccess
    }

    /// <summary>
    /// Specifies where the license container is stored.
    /// </summary>
    public enum LicenseContainerAccess
    {
        /// <summary>
        /// Local license container.
        /// </summary>
        Local,
        /// <summary>
        /// License container on a remote lan machine (client-server-based access).
        /// </summary>
        Lan,
        /// <summary>
        /// File-based license container (access through files, e.g. CodeMeter update files).
        /// </summary>
        FileBased
    }

    /// <summary>
    /// Specifies the source of the license information.
    /// </summary>
    public enum LicenseContainerInfoSource
    {
        /// <summary>
        /// Direct client-server-based access into the local license container.
        /// </summary>
        Direct,
        /// <summary>
        /// Indirect access into the file-based license container (using a file interface).
        /// </summary>
        FileBased,
        /// <summary>
        /// Indirect access into an implicitly given file-based license container; i.e. an implicit file interface.
        /// </summary>
        ImplicitFileBased
    }

    /// <summary>
    /// Specifies the source of the license information.
    /// </summary>
    public enum LicenseInfoSource
    {
        /// <summary>
        /// Explicit license container(s) - local or remote.
        /// </summary>
        Container,
        /// <summary>
        /// Explicit ticket(s).
        /// </summary>
        Ticket
    }
}
