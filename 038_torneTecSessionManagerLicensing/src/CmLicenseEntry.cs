/*
 * Wraps one CodeMeter license entry on a container and exposes its fixed attributes and its
 * changeable data to the licensing layer. Construction stores the box entry and the optional
 * product-item entry, then calls CollectDynamicData. That method opens a read-only handle, reads
 * transfer options, history, info cluster and entry data (the module parent's first, then its
 * own), releases the handle and computes the notification flags from LicenseAlerts. Time
 * properties prefer the product-item entry when one is present and treat a seconds-since-2000
 * value of 0 as undefined. The ticket is fetched from a gateway on the first read of Ticket, and
 * writing UserData programs the license and then collects the dynamic data again. All instances
 * share one lazily created CodeMeter.Api object, and most failures are logged rather than thrown.
 */
namespace torneTec.SessionManager.Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;

    // Class which represents a license on a CmDongle which stores additional functionality to the 
    // CodeMeter.CmBoxEntry2 class (from CodeMeter.NET).
    internal class CmLicenseEntry : System.ComponentModel.INotifyPropertyChanged
    {
        #region private fields

        /// <summary>
        /// Shared by every instance and by the static IsLicAdminLicenseAvailable; reach it only
        /// through the CodeMeterApi property, which creates it on first use.
        /// </summary>
        private static CodeMeter.Api codeMeterApi;

        // Initialized by CollectDynamicData()
        private byte[] coli;
        /// <summary>
        /// Set together with coli by ExtractEntryData and reset to false at the start of every
        /// CollectDynamicData run, so it only reports data found by the latest read.
        /// </summary>
        private bool coliDefined;
        /// <summary>
        /// Supplies the serial number, box mask, location and server name used when opening handles
        /// and when matching info clusters.
        /// </summary>
        private readonly CmContainer container;

        // Initialized by CollectDynamicData()
        private Dictionary<uint, byte[]> extendedProtectedData = new Dictionary<uint, byte[]>();

        // Initialized by CollectDynamicData()
        private byte[] protectedData;
        /// <summary>
        /// True only after ExtractEntryData met a protected-data entry in the latest read;
        /// protectedData is null whenever this is false.
        /// </summary>
        private bool protectedDataDefined;

        // Initialized by CollectDynamicData()
        private string text;
        /// <summary>
        /// Paired with text; false means no text entry was seen in the latest read, so Text is
        /// null.
        /// </summary>
        private bool textDefined;

        // Initialized by CollectDynamicData()
        private byte[] userData;
        /// <summary>
        /// Also chooses between the add and update options when the UserData setter writes new
        /// data.
        /// </summary>
        private bool userDataDefined;

        /// <summary>
        /// The CodeMeter entry this object wraps; its ProductItemRef, FirmCode and ProductCode
        /// select the license when a handle is opened.
        /// </summary>
        private CodeMeter.CmBoxEntry2 wrappedEntry;
        /// <summary>
        /// May be null; when set, the expiration, maintenance and usage-period values are taken
        /// from it instead of from the wrapped entry.
        /// </summary>
        private CodeMeter.CmPiEntryBase piEntry;

        /// <summary>
        /// Fixed at construction from the IsServerRestricted flag and never recomputed by
        /// CollectDynamicData.
        /// </summary>
        private readonly bool isLocalLicense;
        /// <summary>
        /// Stays null until CollectTicket runs and the gateway answers with an Ok result.
        /// </summary>
        private CmTicket ticket;
        /// <summary>
        /// Result of the last gateway call, or a fresh default CallResult when no ticket id was
        /// available.
        /// </summary>
        private CallResult ticketDeterminationInfo;

        // Initialized by CollectDynamicData()
        private CodeMeter.CmLtTransferOptions transferOptions;

        /// <summary>
        /// Set to true at the start of CollectTicket, so the Ticket getter tries the gateway at
        /// most once per instance, even when that try fails; call CollectTicket directly to try
        /// again.
        /// </summary>
        private bool ticketCollected;

        // Initialized by CollectDynamicData()
        private CodeMeter.CmLtHistory[] transferHistory = new CodeMeter.CmLtHistory[0];

        // Initialized by CollectDynamicData()
        private CodeMeter.CmNetInfoCluster infoCluster;
        /// <summary>
        /// Built on first read by BorrowTargetContainers and then cached; CollectDynamicData does
        /// not clear it.
        /// </summary>
        private List<string> borrowTargetContainers;

        /// <summary>
        /// Set only by the five-argument constructor; null for entries built without a module
        /// parent.
        /// </summary>
        private readonly CmLicenseEntry moduleItemParent;

        #endregion

        // Initializes a new instance of the CmLicenseEntry class.
        internal CmLicenseEntry(CmContainer container, CodeMeter.CmBoxEntry2 entry, CodeMeter.CmPiEntryBase piEntry)
        {
            // All of these fields must be assigned before CollectDynamicData runs, because it
            // reads container and wrappedEntry to open the handle and match info clusters.
            this.container = container;
            this.wrappedEntry = entry;
            this.piEntry = piEntry;
            this.isLocalLicense = entry.LicenseQuantityFlags.HasFlag(CodeMeter.CmBoxEntry2.LQFlags.IsServerRestricted);
            this.CollectDynamicData();
        }

        internal CmLicenseEntry(CmContainer container, CodeMeter.CmBoxEntry2 entry, CodeMeter.CmPiEntryBase piEntry, CodeMeter.CmBoxEntry2 moduleItemParent, CodeMeter.CmPiEntryBase piModuleItemParent)
        {
            // The parent is built first with the three-argument constructor, so its own
            // CollectDynamicData runs before this one. It must be assigned before the
            // CollectDynamicData call below, which reads ModuleItemParent to merge the parent's
            // entry data into this entry.
            this.moduleItemParent = new CmLicenseEntry(container, moduleItemParent, piModuleItemParent);
            this.container = container;
            this.wrappedEntry = entry;
            this.piEntry = piEntry;
            this.isLocalLicense = entry.LicenseQuantityFlags.HasFlag(CodeMeter.CmBoxEntry2.LQFlags.IsServerRestricted);
            this.CollectDynamicData();
        }

        #region event PropertyChange

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the caller's name when no argument is passed; the calls in
        /// this class pass names explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region private methods

        // Collects all information about the wrapped CmBoxEntry2 which can be changed using CodeMeter API functions (CmAccess2, CmGetInfo/CmGetInfoEx... and 
        // CmUpdate(Begin), CmCreate(CreateItem/ProductItemOption/Sequence), CmProgram, CmRelease).
        // Information which can not change are collected in the properties of the class directly.
        private void CollectDynamicData()
        {
            // Every dynamic field is cleared first, so values from an earlier read do not survive
            // a refresh; the extended protected data gets a new dictionary rather than being
            // emptied. Any exception in this block is logged and swallowed, which can leave the
            // fields partly filled.
            try
            {
                // text
                this.text = null;
                this.textDefined = false;

                // protected data
                this.protectedData = null;
                this.protectedDataDefined = false;

                // coli
                this.coli = null;
                this.coliDefined = false;

                // extended protect
                this.extendedProtectedData = new Dictionary<uint, byte[]>();

                // user data
                this.userData = null;
                this.userDataDefined = false;
                
                // Null when access fails, and also on LAN containers when the firm code differs
                // from Constants.FirmCode or the entry is server-restricted;
                // IsLicenseHandleAccessible records whether a handle was obtained.
                CodeMeter.HCMSysEntry handleLicense = this.GetHandleLicense();
                this.IsLicenseHandleAccessible = handleLicense != null;
                if (handleLicense != null)
                {
                    // When CmGetInfo yields no transfer options, history and info cluster are not
                    // read, so transferHistory and infoCluster keep what they held before (an
                    // empty array and null on the first run).
                    this.transferOptions = (CodeMeter.CmLtTransferOptions)CodeMeterApi.CmGetInfo(handleLicense, CodeMeter.CmGetInfoOption.CmGetTransferOptions);
                    if (this.transferOptions != null)
                    {
                        object cmResult = CodeMeterApi.CmGetInfo(handleLicense, CodeMeter.CmGetInfoOption.CmGetTransferHistory);
                        this.transferHistory = (CodeMeter.CmLtHistory[])cmResult;
                        // A null result is replaced by an empty array, so BorrowedItemsInfo can
                        // loop over the history without a null check.
                        if (this.transferHistory == null)
                        {
                            // avoid crash
                            this.transferHistory = new CodeMeter.CmLtHistory[0];
                        }

                        // A null array makes the loop in ExtractInfoCluster throw; that method
                        // logs the exception and leaves infoCluster null.
                        this.ExtractInfoCluster((CodeMeter.CmNetInfoCluster[])CodeMeterApi.CmGetInfo(handleLicense, CodeMeter.CmGetInfoOption.CmGetLicenseInfoCluster));
                    }

                    // Collect entrydata at module
                    if (this.ModuleItemParent != null)
                    {
                        // For a module item, the parent's entry data is read first through its own
                        // handle, with error logging on. Any value the module itself defines is
                        // extracted afterwards and overwrites the parent's.
                        CodeMeter.HCMSysEntry handleLicenseParent = this.GetHandleLicense(this.ModuleItemParent.wrappedEntry, false);
                        if (handleLicenseParent != null)
                        {
                            if (CodeMeterApi.CmGetInfo(handleLicenseParent, CodeMeter.CmGetInfoOption.CmGetEntryData) is IEnumerable<CodeMeter.CmEntryData> parentEntryDatas)
                            {
                                this.ExtractEntryData(parentEntryDatas);
                            }

                            // The parent handle is released right after its entry data has been
                            // read, and only when it was obtained.
                            CodeMeterApi.CmRelease(handleLicenseParent);
                        }
                    }

                    // entry data
                    IEnumerable<CodeMeter.CmEntryData> entryDatas = CodeMeterApi.CmGetInfo(handleLicense, CodeMeter.CmGetInfoOption.CmGetEntryData) as IEnumerable<CodeMeter.CmEntryData>;
                    // Own entry data is extracted after the parent's. ExtractEntryData replaces
                    // text, protected data, coli and user data outright and replaces extended
                    // protected data key by key.
                    if (entryDatas != null)
                    {
                        this.ExtractEntryData(entryDatas);
                    }
                }

                // The notification flags computed next only read properties, so the handle is
                // released before they are computed.
                CodeMeterApi.CmRelease(handleLicense);

                // Runs last because it reads the expiration, maintenance, usage-period and borrow
                // state. The flags stay fixed until the next CollectDynamicData, even as the clock
                // moves on.
                this.DetermineUserNotificationInfos();
            }
            catch (Exception e)
            {
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, e);
            }
        }

        /// <summary>
        /// Sorts each CmEntryData into the matching field by its control value. The else-if chain
        /// lets one entry fill at most one field, and entries of other kinds are ignored. An
        /// exception stops the loop, keeps what was stored so far and is logged.
        /// </summary>
        private void ExtractEntryData(IEnumerable<CodeMeter.CmEntryData> entryDatas)
        {
            try
            {
                foreach (CodeMeter.CmEntryData entryData in entryDatas)
                {
                    if (CodeMeter.CmConvert.ToGlobalEntryOption(entryData.Ctrl) == CodeMeter.GlobalEntryOption.CMReadText)
                    {
                        // The code treats DataLen as a count of UTF-16 characters and doubles it
                        // to get bytes: DataLen 5 reads 10 bytes from Data and yields a
                        // five-character string.
                        UnicodeEncoding unicodeEncoder = new UnicodeEncoding();
                        this.text = unicodeEncoder.GetString(entryData.Data, 0, (int)entryData.DataLen * 2);
                        this.textDefined = true;
                    }
                    else if (CodeMeter.CmConvert.ToGlobalEntryOption(entryData.Ctrl) == CodeMeter.GlobalEntryOption.CMReadProtectedBin)
                    {
                        // The bytes are stored in reverse order: for DataLen 3 and Data [0x10,
                        // 0x20, 0x30], protectedData becomes [0x30, 0x20, 0x10].
                        uint lengthOfData = entryData.DataLen;
                        this.protectedData = new byte[lengthOfData];
                        for (uint i = 0; i < lengthOfData; i++)
                        {
                            this.protectedData[i] = entryData.Data[lengthOfData - 1 - i];
                        }

                        this.protectedDataDefined = true;
                    }
                    else if ((entryData.Ctrl >> 16) == 250u)
                    {
                        // Coli entries are recognised by the upper 16 bits of Ctrl being 250
                        // rather than by a GlobalEntryOption. Because this test comes before the
                        // extended-protected test, such an entry never reaches that branch.
                        this.coli = new byte[entryData.DataLen];
                        Array.Copy(entryData.Data, this.coli, entryData.DataLen);
                        this.coliDefined = true;
                    }
                    else if (CodeMeter.CmConvert.ToGlobalEntryOption(entryData.Ctrl) == CodeMeter.GlobalEntryOption.CMReadExtProtectedBin)
                    {
                        // The upper 16 bits of Ctrl become the dictionary key; a Ctrl whose upper
                        // half is 0x0005 yields key 5. TicketId reads key 0.
                        uint productCode = entryData.Ctrl >> 16;
                        byte[] extendedProtectedData = new byte[entryData.DataLen];
                        Array.Copy(entryData.Data, extendedProtectedData, entryData.DataLen);
                        // Removing and then adding lets a later entry with the same key, such as
                        // the module's own data after the parent's, replace the earlier one
                        // instead of Add throwing on a duplicate key.
                        if (this.extendedProtectedData.ContainsKey(productCode))
                        {
                            this.extendedProtectedData.Remove(productCode);
                        }

                        this.extendedProtectedData.Add(productCode, extendedProtectedData);
                    }
                    else if (CodeMeter.CmConvert.ToGlobalEntryOption(entryData.Ctrl) == CodeMeter.GlobalEntryOption.CMReadUserdata)
                    {
                        // Copied into a new array, so the field does not share the CmEntryData's
                        // array.
                        this.userData = new byte[entryData.DataLen];
                        Array.Copy(entryData.Data, this.userData, entryData.DataLen);
                        this.userDataDefined = true;
                    }
                }
            }
            catch (Exception e)
            {
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, e);
            }
        }

        /// <summary>
        /// Keeps the cluster whose product item reference, serial, mask and firm code all match
        /// this entry and its container. If several match, the last one wins; with no match
        /// infoCluster stays null and both borrow counts read 0.
        /// </summary>
        private void ExtractInfoCluster(CodeMeter.CmNetInfoCluster[] clusters)
        {
            // Cleared first, so a cluster from an earlier run is not kept when none matches now.
            this.infoCluster = null;
            try
            {
                foreach (CodeMeter.CmNetInfoCluster cluster in clusters)
                {
                    if (this.wrappedEntry.ProductItemRef == cluster.ProductItemRef &&
                        this.Container.WrappedItem.SerialNumber == cluster.Serial &&
                        this.Container.WrappedItem.BoxMask == cluster.Mask &&
                        this.wrappedEntry.FirmCode == cluster.FirmCode)
                    {
                        this.infoCluster = cluster;
                    }
                }
            }
            catch (Exception e)
            {
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, e);
            }
        }

        /// <summary>
        /// Each period gets two flags. The pre-expiry flag is set when its alert is enabled, the
        /// end is defined and not yet past, and the end lies before CompareTime plus the configured
        /// days. The expired flag is set when the alert is enabled and the end has passed. With
        /// NotifyExpirationDateDays 30, an expiration 10 days after CompareTime sets
        /// ExpirationTimeNonExpiredUserNotification, while one 40 days after does not.
        /// </summary>
        private void DetermineUserNotificationInfos()
        {
            // determine alert settings
            var compareDate = LicenseAlerts.CompareTime;
            this.ExpirationTimeNonExpiredUserNotification = this.ExpirationTimeDefined &&
                LicenseAlerts.Instance.NotifyExpirationDate && 
                !this.ExpirationTimeReached && 
                this.ExpirationTime < compareDate.AddDays(LicenseAlerts.Instance.NotifyExpirationDateDays);
            this.MaintenancePeriodEndNonExpiredUserNotification = this.MaintenancePeriodDefined &&
                LicenseAlerts.Instance.NotifyMaintenanceEnd && 
                !this.MaintenancePeriodExpired && 
                this.MaintenancePeriodEnd < compareDate.AddDays(LicenseAlerts.Instance.NotifyMaintenanceEndDays);
            this.UsagePeriodEndNonExpiredUserNotification = this.UsagePeriodEndTimeDefined &&
                LicenseAlerts.Instance.NotifyUsagePeriodEnd && 
                !this.UsagePeriodExpired && 
                this.UsagePeriodEndTime < compareDate.AddDays(LicenseAlerts.Instance.NotifyUsagePeriodEndDays);
            // The borrow pre-expiry flag relies on IsReturnableBorrowed instead of a
            // defined/not-reached pair, so it only applies to borrow clients whose transfer status
            // is not expired.
            this.BorrowExpirationTimeNonExpiredUserNotification = this.IsReturnableBorrowed &&
                LicenseAlerts.Instance.NotifyBorrowExpiration && 
                this.BorrowExpirationTime < compareDate.AddDays(LicenseAlerts.Instance.NotifyBorrowExpirationDays);

            // Expired flags need only the alert switch and the expired state, because each expired
            // property already includes its own defined or borrow-client check.
            this.ExpirationTimeExpiredUserNotification = LicenseAlerts.Instance.NotifyExpirationDate && this.ExpirationTimeReached;
            this.MaintenancePeriodEndExpiredUserNotification = LicenseAlerts.Instance.NotifyMaintenanceEnd && this.MaintenancePeriodExpired;
            this.UsagePeriodEndExpiredUserNotification = LicenseAlerts.Instance.NotifyUsagePeriodEnd && this.UsagePeriodExpired;
            this.BorrowExpirationTimeExpiredUserNotification = LicenseAlerts.Instance.NotifyBorrowExpiration && this.BorrowExpired;
        }

        /// <summary>
        /// Opens a read-only CmAccess2 handle with the force option for the given box entry on this
        /// entry's container. It returns the handle, or null when access is skipped, fails or
        /// throws; exceptions are logged. The caller owns a non-null handle and must pass it to
        /// CmRelease, as CollectDynamicData does for the parent handle.
        /// </summary>
        private CodeMeter.HCMSysEntry GetHandleLicense(CodeMeter.CmBoxEntry2 boxEntry, bool avoidErrorLogs)
        {
            CodeMeter.HCMSysEntry handleLicense = null;
            try
            {
                CodeMeter.CmAccess2 cmAccess = new CodeMeter.CmAccess2();
                cmAccess.Ctrl |= CodeMeter.CmAccess.Option.CmAccessReadOnly;
                cmAccess.Ctrl |= CodeMeter.CmAccess.Option.CmAccessForce;
                cmAccess.ProductItemReference = boxEntry.ProductItemRef;
                // Serial number and box mask always come from this entry's container, even when
                // boxEntry is the module parent, which is constructed with the same container.
                cmAccess.SerialNumber = this.container.WrappedItem.SerialNumber;
                cmAccess.BoxMask = this.container.WrappedItem.BoxMask;
                cmAccess.FirmCode = boxEntry.FirmCode;
                cmAccess.ProductCode = boxEntry.ProductCode;

                bool tryAccess = true;
                // Local access is the default and is used for every container whose Location is
                // not LAN.
                CodeMeter.CmAccessOption cmAccessOption = CodeMeter.CmAccessOption.Local;
                if (this.container.Location == CmContainerLocation.LAN)
                {
                    // On a LAN container only entries with Constants.FirmCode are opened, over the
                    // network at the container's server name. Server-restricted entries among them
                    // are skipped with an info log, as are all entries with other firm codes.
                    if (cmAccess.FirmCode == Constants.FirmCode)
                    {
                        cmAccessOption = CodeMeter.CmAccessOption.Lan;
                        cmAccess.Servername = this.container.WrappedItem.ServerName;
                        if (boxEntry.LicenseQuantityFlags.HasFlag(CodeMeter.CmBoxEntry2.LQFlags.IsServerRestricted))
                        {
                            tryAccess = false;
                            SessionManagerLogging.WriteInfoLogEntry(this.GetType(), string.Format("License entry with product code '{0}' on CmContainer '{1}' is a local license on a LAN CmContainer. Method will return null.", cmAccess.ProductCode, this.container.SerialNumber));
                        }
                    }
                    else
                    {
                        tryAccess = false;
                        SessionManagerLogging.WriteInfoLogEntry(this.GetType(), string.Format("No license handle will be tried to get for the requested FirmCode '{0}' on LAN CmContainer '{1}'. For LAN CmContainers license handles will only be tried to get for UFC firm items. Method will return null.", cmAccess.FirmCode, this.container.SerialNumber));
                    }
                }

                if (tryAccess)
                {
                    // A null handle means access failed. The CodeMeter last error is added to the
                    // message, which is logged as info when avoidErrorLogs is set and as an error
                    // otherwise.
                    handleLicense = CodeMeterApi.CmAccess2(cmAccessOption, cmAccess);
                    if (handleLicense == null)
                    {
                        string message = string.Format("Could not get a valid handle for product code '{0}' on CmContainer '{1}'. Method will return null. The last error of the CodeMeter API: '", cmAccess.ProductCode, this.container.SerialNumber) +
                            CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.";
                        if (avoidErrorLogs)
                        {
                            SessionManagerLogging.WriteInfoLogEntry(this.GetType(), message);
                        }
                        else
                        {
                            SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, e);
            }

            return handleLicense;
        }

        #endregion

        #region private static properties

        /// <summary>
        /// Creates the shared Api object on the first read and returns that same instance
        /// afterwards, for all entries and for the static members.
        /// </summary>
        private static CodeMeter.Api CodeMeterApi
        {
            get
            {
                if (codeMeterApi == null)
                {
                    codeMeterApi = new CodeMeter.Api();
                    SessionManagerLogging.WriteInfoLogEntry("Property tornetec.SessionManager.Licensing.CmLicenseEntry.CodeMeterApi: Created CodeMeter.Api instance.");
                }

                return codeMeterApi;
            }
        }

        #endregion
        
        #region internal properties

        /// <summary>
        /// Converted to local time; check ActivationTimeDefined first, since a zero seconds value
        /// still yields a DateTime.
        /// </summary>
        internal DateTime ActivationTime
        {
            get
            {
                return this.wrappedEntry.ActivationTime.GetDateTime().ToLocalTime();
            }
        }

        internal bool ActivationTimeDefined
        {
            get
            {
                return this.wrappedEntry.ActivationTime.SecondsSince01_01_2000 != 0;
            }
        }

        internal byte[] Coli
        {
            get
            {
                return this.coli;
            }
        }

        internal bool ColiDefined
        {
            get
            {
                return this.coliDefined;
            }
        }

        /// <summary>
        /// The coli bytes are read as ASCII and split at '|'. Only a split into exactly two parts
        /// returns the first part: 'abc|def' gives 'abc', while 'abc' or 'a|b|c' give an empty
        /// string, as does an undefined coli.
        /// </summary>
        internal string ComponentIdentifier
        {
            get
            {
                if (this.ColiDefined)
                {
                    // ASCII decoding yields one character per byte, so this Substring covers the
                    // whole decoded string.
                    string[] split = Encoding.ASCII.GetString(this.coli).Substring(0, this.coli.Length).Split('|');
                    if (split.Length == 2)
                    {
                        return split[0];
                    }
                }

                return string.Empty;
            }
        }

        internal CmContainer Container
        {
            get
            {
                return this.container;
            }
        }

        /// <summary>
        /// When piEntry exists its value alone decides, even if the wrapped entry holds a nonzero
        /// time; a seconds count of 0 means no expiration.
        /// </summary>
        internal bool ExpirationTimeDefined
        {
            get
            {
                if (this.piEntry != null)
                {
                    return this.piEntry.ExpirationTimeSecondsSince01_01_2000 != 0;
                }

                return this.wrappedEntry.ExpirationTime.SecondsSince01_01_2000 != 0;

            }
        }

        /// <summary>
        /// Uses the same source as ExpirationTimeDefined; the piEntry value is wrapped in a CmTime
        /// to convert it from seconds since 2000.
        /// </summary>
        internal DateTime ExpirationTime
        {
            get
            {
                if (this.piEntry != null)
                {
                    return new CodeMeter.CmTime(this.piEntry.ExpirationTimeSecondsSince01_01_2000).GetDateTime().ToLocalTime();
                }

                return this.wrappedEntry.ExpirationTime.GetDateTime().ToLocalTime();
            }
        }

        /// <summary>
        /// Compared with DateTime.Now on every read, unlike the notification flags, which are
        /// computed once in DetermineUserNotificationInfos.
        /// </summary>
        internal bool ExpirationTimeReached
        {
            get
            {
                return this.ExpirationTimeDefined && this.ExpirationTime < DateTime.Now;
            }
        }
        
        /// <summary>
        /// Only borrow clients can be expired, and the state comes from TransferStatus, not from
        /// comparing BorrowExpirationTime with the clock.
        /// </summary>
        internal bool BorrowExpired
        {
            get
            {
                return this.IsBorrowClient && this.wrappedEntry.TransferStatus == CodeMeter.CmBoxEntry2.Status.LtErrorExpired;
            }
        }

        /// <summary>
        /// Same rule as BorrowExpired, but for the returned transfer status.
        /// </summary>
        internal bool IsReturnedBorrowed
        {
            get
            {
                return this.IsBorrowClient && this.wrappedEntry.TransferStatus == CodeMeter.CmBoxEntry2.Status.LtErrorReturned;
            }
        }

        /// <summary>
        /// True for every borrow client whose status is not expired, including one whose status is
        /// returned.
        /// </summary>
        internal bool IsReturnableBorrowed
        {
            get
            {
                return this.IsBorrowClient && !this.BorrowExpired;
            }
        }

        // Contains a bitmask for the used assertions.
        internal uint FeatureMap
        {
            get
            {
                // An undefined map reports uint.MaxValue, with all 32 bits set; Type checks
                // FeatureMapDefined first and never tests these bits.
                if (this.FeatureMapDefined)
                {
                    return this.wrappedEntry.FeatureMap;
                }
                else
                {
                    return uint.MaxValue;
                }
            }
        }

        internal bool FeatureMapDefined
        {
            get
            {
                // The feature map counts as defined only when all bits of the CMReadFeatureMap
                // value are set in SetPios.
                return (this.wrappedEntry.SetPios & Convert.ToUInt32(CodeMeter.GlobalEntryOption.CMReadFeatureMap)) == Convert.ToUInt32(CodeMeter.GlobalEntryOption.CMReadFeatureMap);
            }
        }

        // The unique firmcode of a firm item.
        internal uint FirmCode
        {
            get
            {
                return this.wrappedEntry.FirmCode;
            }
        }

        internal string FirmItemText
        {
            get
            {
                return this.wrappedEntry.FirmItemText;
            }
        }

        internal bool IsLocalLicense
        {
            get
            {
                return this.isLocalLicense;
            }
        }

        /// <summary>
        /// Written by CollectDynamicData: true when its last attempt to open a handle for the
        /// wrapped entry succeeded.
        /// </summary>
        internal bool IsLicenseHandleAccessible { get; private set; }

        internal bool IsBorrowClient
        {
            get
            {
                // A nonzero borrow expiration time marks a borrow client; module items never
                // count, whatever their time.
                return this.wrappedEntry.TransferBorrowExpirationTime.SecondsSince01_01_2000 != 0 && !this.IsModuleItem;
            }
        }

        internal bool IsBorrowServer
        {
            get
            {
                // Requires borrow-type transfer options with a depth above 0 and no borrow
                // expiration time, so an entry is never both borrow client and borrow server.
                // transferOptions comes from the last CollectDynamicData.
                return !this.IsModuleItem && 
                    this.transferOptions != null && 
                    this.transferOptions.TransferType == CodeMeter.CmLtTransferOptions.eTransferType.cmLtTransferTypeBorrow && 
                    this.transferOptions.TransferDepth > 0 && 
                    this.wrappedEntry.TransferBorrowExpirationTime.SecondsSince01_01_2000 == 0;
            }
        }

        internal DateTime BorrowExpirationTime
        {
            get
            {
                return this.wrappedEntry.TransferBorrowExpirationTime.GetDateTime().ToLocalTime();
            }
        }

        internal string BorrowSourceCmContainer
        {
            get
            {
                if (!this.IsBorrowClient)
                {
                    return string.Empty;
                }

                // Builds the source container's serial string from the transfer box mask and
                // serial number; anything but a borrow client gets an empty string.
                return this.wrappedEntry.TransferBoxMask.ToSerialNumber(this.wrappedEntry.TransferSerialNumber);
            }
        }
        
        internal BorrowType BorrowType
        {
            get
            {
                // Client is checked before server; the expiration-time conditions make the two
                // exclusive, so at most one of them can hold.
                if (this.IsBorrowClient)
                {
                    return BorrowType.Borrowed;
                }

                if (this.IsBorrowServer)
                {
                    return BorrowType.Borrowable;
                }

                return BorrowType.None;
            }
        }

        internal uint MaxBorrowPeriod
        {
            get
            {
                // Reads 0 when no transfer options were obtained in the last CollectDynamicData.
                if (this.transferOptions != null)
                {
                    return this.transferOptions.MaxBorrowPeriod;
                }

                return 0;
            }
        }

        internal string LicenseIdentifier
        {
            get
            {
                // Same value as ComponentIdentifier, taken from the coli data.
                return this.ComponentIdentifier;
            }
        }

        // Returns the license quantity.
        internal uint LicenseQuantity
        {
            get
            {
                return this.wrappedEntry.LicenseQuantity;
            }
        }

        internal TimeSpan LingerTime
        {
            get
            {
                // The wrapped value is taken as whole seconds: 300 gives a five-minute TimeSpan.
                return new TimeSpan(0, 0, 0, (int)this.wrappedEntry.LingerTime);
            }
        }

        internal bool MaintenancePeriodDefined
        {
            get
            {
                // Only the end decides; an entry with a defined end and a zero start still counts
                // as having a maintenance period.
                if (this.piEntry != null)
                {
                    return this.piEntry.MaintenancePeriodEndSecondsSince01_01_2000 != 0;
                }

                return this.wrappedEntry.MaintenancePeriodEnd.SecondsSince01_01_2000 != 0;
            }
        }


        internal DateTime MaintenancePeriodStart
        {
            get
            {
                // Uses the same piEntry-first choice as MaintenancePeriodEnd and has no Defined
                // check of its own.
                if (this.piEntry != null)
                {
                    return new CodeMeter.CmTime(this.piEntry.MaintenancePeriodStartSecondsSince01_01_2000).GetDateTime().ToLocalTime();
                }

                return this.wrappedEntry.MaintenancePeriodStart.GetDateTime().ToLocalTime();
            }
        }

        internal DateTime MaintenancePeriodEnd
        {
            get
            {
                if (this.piEntry != null)
                {
                    return new CodeMeter.CmTime(this.piEntry.MaintenancePeriodEndSecondsSince01_01_2000).GetDateTime().ToLocalTime();
                }

                return this.wrappedEntry.MaintenancePeriodEnd.GetDateTime().ToLocalTime();
            }
        }

        internal bool MaintenancePeriodExpired
        {
            get
            {
                // Compared with DateTime.Now on every read; undefined periods never expire.
                return this.MaintenancePeriodDefined && this.MaintenancePeriodEnd < DateTime.Now;
            }
        }

        internal uint ProductCode
        {
            get
            {
                return this.wrappedEntry.ProductCode;
            }
        }

        // Returns the protected data if defined.
        internal byte[] ProtectedData
        {
            // Byte order is reversed from the raw entry data by ExtractEntryData; null until a
            // protected-data entry has been read.
            get
            {
                return this.protectedData;
            }
        }

        internal bool ProtectedDataDefined
        {
            get
            {
                return this.protectedDataDefined;
            }
        }

        internal bool ReturnAllowed
        {
            get
            {
                // The first read of Ticket may trigger the gateway call in CollectTicket; false
                // when no ticket was obtained.
                return this.Ticket != null && this.Ticket.ReturnAllowed();
            }
        }

        internal string Text
        {
            get
            {
                return this.text;
            }
        }

        internal bool TextDefined
        {
            get
            {
                return this.textDefined;
            }
        }
        
        internal CmTicket Ticket
        {
            get
            {
                // The first read calls CollectTicket, which marks the ticket as collected before
                // contacting the gateway. Later reads return the stored result, possibly null,
                // without retrying.
                try
                {
                    if (!this.ticketCollected)
                    {
                        this.CollectTicket();
                    }
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex);
                }

                return this.ticket;
            }
        }

        internal CallResult TicketDeterminationInfo
        {
            get
            {
                return this.ticketDeterminationInfo;
            }
        }

        internal string TicketId
        {
            get
            {
                string ticketId = string.Empty;
                try
                {
                    // Only entries that are neither module items nor borrowed copies read key 0 of
                    // the extended protected data, decoded as UTF-8. Any other entry, or a missing
                    // key, yields an empty string, and CollectTicket then skips the gateway.
                    if (!this.IsModuleItem && this.BorrowType != BorrowType.Borrowed && this.extendedProtectedData.ContainsKey(0u))
                    {
                        var dataArray = this.extendedProtectedData[0u];
                        ticketId = Encoding.UTF8.GetString(dataArray, 0, dataArray.Length);
                    }
                }
                catch (Exception ex)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex);
                }
                return ticketId;
            }
        }

        internal LicenseType Type
        {
            get
            {
                if (this.FeatureMapDefined)
                {
                    // With a defined feature map, product codes 3, 1 and 2 return fixed types
                    // first; other codes go on to the bit tests. The value-1 bit wins over the
                    // value-2 bit and that over the value-4 bit, so a map of 6 gives PlatformBound
                    // and 5 gives Standard. With no matching bit, or an undefined map, the result
                    // is Unknown.
                    if ((this.FeatureMap & 0u) == 0u)
                    {
                        switch (this.ProductCode)
                        {
                            case 3:
                                return LicenseType.TornetecId;
                            case 1:
                                return LicenseType.WibuKeyId;
                            case 2:
                                return LicenseType.ProtectionOnly;
                            default:
                                // drop-through
                                break;
                        }
                    }

                    if ((this.FeatureMap & 1) == 1)
                    {
                        return LicenseType.Standard;
                    }
                    else if ((this.FeatureMap & 2) == 2)
                    {
                        return LicenseType.PlatformBound;
                    }
                    else if ((this.FeatureMap & 4) == 4)
                    {
                        return LicenseType.Named;
                    }
                    else
                    {
                        // drop-through
                    }
                }

                return LicenseType.Unknown;
            }
        }

        internal uint UnitCounter
        {
            get
            {
                // The raw counter is returned whether or not the count option is set; read it
                // together with UnitCounterDefined.
                return this.wrappedEntry.UnitCounter;
            }
        }

        internal bool UnitCounterDefined
        {
            get
            {
                // Same mask test as FeatureMapDefined, using CMReadCount.
                return (this.wrappedEntry.SetPios & Convert.ToUInt32(CodeMeter.GlobalEntryOption.CMReadCount)) == Convert.ToUInt32(CodeMeter.GlobalEntryOption.CMReadCount);
            }
        }
        
        internal bool UsagePeriodDefined
        {
            get
            {
                if (this.piEntry != null)
                {
                    // A lifetime of 0 means no usage period; piEntry decides alone when present.
                    return this.piEntry.UsagePeriodLifeTime != 0;
                }

                return this.wrappedEntry.UsagePeriodLifeTime != 0;
            }
        }

        internal TimeSpan UsagePeriod
        {
            get
            {
                if (this.UsagePeriodDefined)
                {
                    var period = this.piEntry != null ? this.piEntry.UsagePeriodLifeTime : this.wrappedEntry.UsagePeriodLifeTime;
                    // The lifetime is taken as seconds: 86400 gives one day. An undefined period
                    // gives a zero TimeSpan.
                    var usagePeriod = new TimeSpan(0, 0, 0, (int)period);
                    return usagePeriod;
                }

                return new TimeSpan(0, 0, 0, 0);
            }
        }

        internal bool UsagePeriodExpired
        {
            get
            {
                // Needs both a lifetime and a start time, so a period whose usage has not started
                // never counts as expired.
                return this.UsagePeriodEndTimeDefined && this.UsagePeriodEndTime < DateTime.Now;
            }
        }

        internal DateTime UsagePeriodEndTime
        {
            get
            {
                // The end is the start time plus the lifetime in seconds: a start at 10:00 with
                // lifetime 7200 ends at 12:00. The start always comes from the wrapped entry and
                // the lifetime from piEntry when present. When either is missing, the start time
                // itself is returned.
                DateTime usagePeriodEnd = this.UsagePeriodStartTime;
                if (this.UsagePeriodEndTimeDefined)
                {
                    var period = this.piEntry != null ? this.piEntry.UsagePeriodLifeTime : this.wrappedEntry.UsagePeriodLifeTime;
                    var tempUsagePeriod = new TimeSpan(0, 0, 0, (int)period);
                    usagePeriodEnd = usagePeriodEnd.Add(tempUsagePeriod);
                }

                return usagePeriodEnd;
            }
        }

        internal bool UsagePeriodEndTimeDefined
        {
            get
            {
                // Both a lifetime and a start must be set; without a start there is no end time.
                return this.UsagePeriodDefined && this.UsagePeriodStartTimeDefined;
            }
        }

        internal DateTime UsagePeriodStartTime
        {
            get
            {
                return this.wrappedEntry.UsagePeriodStartTime.GetDateTime().ToLocalTime();
            }
        }

        internal bool UsagePeriodStartTimeDefined
        {
            get
            {
                // When piEntry exists, its start value alone decides, even though
                // UsagePeriodStartTime reads the wrapped entry.
                if (this.piEntry != null)
                {
                    return this.piEntry.UsagePeriodStartTimeSecondsSince01_01_2000 != 0;
                }

                return this.wrappedEntry.UsagePeriodStartTime.SecondsSince01_01_2000 != 0;
            }
        }

        // Returns the user data if defined.
        internal byte[] UserData
        {
            get
            {
                return this.userData;
            }

            // Writing a non-null array programs it into the license in steps: open a handle, read
            // the internal entry info, register the product code as an update, add or update the
            // user data option, build an update sequence and program it. Null is ignored apart
            // from the start and end logs. Each failed step is logged and ends the chain, and
            // nothing is thrown.
            set
            {
                SessionManagerLogging.WriteInfoLogEntry("Setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: Start");

                try
                {
                    if (value != null)
                    {
                        CodeMeter.HCMSysEntry handleLicense = this.GetHandleLicense();
                        if (handleLicense != null)
                        {
                            // Get a drop of the internal entry information
                            if (!(CodeMeterApi.CmGetInfo(handleLicense, CodeMeter.CmGetInfoOption.CmGetInternalInfo) is CodeMeter.CmInternalEntryInfo[] internalEntryInfo))
                            {
                                SessionManagerLogging.WriteErrorLogEntry("An error occurred while setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: " +
                                    "Could not get any InternalEntryInfo. The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() +
                                    "'.");
                            }
                            else
                            {
                                // Create Firmitem of current entry with changes
                                var programFirmItem = new CodeMeter.CmProgramUpdateProductItem();
                                // Only the first internal info record is used, for the firm and
                                // product item references and for the firm item type and update
                                // counter.
                                programFirmItem.FirmItemReference = internalEntryInfo[0].FirmItemReference;
                                programFirmItem.ProductItemReference = internalEntryInfo[0].ProductItemReference;

                                // Create new, changed firmitem
                                var newEntryFirmItem = new CodeMeter.CmCreateItem();
                                newEntryFirmItem.FirmCode = this.FirmCode;
                                newEntryFirmItem.FirmItemType = internalEntryInfo[0].FirmItemType;
                                newEntryFirmItem.FirmUpdateCounter = internalEntryInfo[0].FirmUpdateCounter;
                                newEntryFirmItem.BoxInfoUser = this.container.WrappedItem.WrappedItem;
                                newEntryFirmItem.ProductCode = this.ProductCode;

                                // Product code option
                                var newProductCodeOption = new CodeMeter.CmCreatePioProductCode();
                                newProductCodeOption.TvbCtrl = CodeMeter.CmCreatePioProductCode.Option.TvbNone;
                                newProductCodeOption.FirmItemReference = programFirmItem.FirmItemReference;
                                newProductCodeOption.ProductItemReference = programFirmItem.ProductItemReference;
                                newProductCodeOption.ProductCode = this.ProductCode;
                                if (!CodeMeterApi.CmCreateProductItemOption(handleLicense, CodeMeter.CmCreateProductItemOptionOption.CmCreateProductCode | CodeMeter.CmCreateProductItemOptionOption.CmCreateUpdate, newProductCodeOption))
                                {
                                    SessionManagerLogging.WriteErrorLogEntry("An error occurred while setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: " +
                                        "The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() +
                                        "'.");
                                }
                                else
                                {
                                    // If userdata is defined, create UserData Update Option - 
                                    // otherwise create UserData Add Option.
                                    var newUserDataOption = new CodeMeter.CmCreatePioUserData();
                                    newUserDataOption.Data = value;
                                    var creationOptions = CodeMeter.CmCreateProductItemOptionOption.CmCreateRestoreUserData | CodeMeter.CmCreateProductItemOptionOption.CmCreateOVerData | CodeMeter.CmCreateProductItemOptionOption.CmCreateUseExtFirmItem;
                                    // userDataDefined reflects the last CollectDynamicData:
                                    // existing user data is updated and missing user data is
                                    // added.
                                    if (this.userDataDefined)
                                    {
                                        creationOptions = creationOptions | CodeMeter.CmCreateProductItemOptionOption.CmCreateUpdate;
                                    }
                                    else
                                    {
                                        creationOptions = creationOptions | CodeMeter.CmCreateProductItemOptionOption.CmCreateAdd;
                                    }

                                    if (!CodeMeterApi.CmCreateProductItemOption(handleLicense, creationOptions, newUserDataOption))
                                    {
                                        SessionManagerLogging.WriteErrorLogEntry("An error occurred while setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: " +
                                            "The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() +
                                            "'.");
                                    }
                                    else
                                    {
                                        // Create the update sequence of the updated entry and write the results into the dongle
                                        var createdSequence = CodeMeterApi.CmCreateSequence(handleLicense, CodeMeter.GlobalProgrammingOption.CMAccessUpdateMaintenance, ref newEntryFirmItem, programFirmItem);
                                        // An empty sequence means creation failed, so nothing is
                                        // programmed.
                                        if (createdSequence.Length == 0)
                                        {
                                            SessionManagerLogging.WriteErrorLogEntry("An error occurred while setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: " +
                                                "The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() +
                                                "'.");
                                        }
                                        else if (!CodeMeterApi.CmProgram(handleLicense, CodeMeter.GlobalProgrammingOption.CMAccessUpdateMaintenance, createdSequence))
                                        {
                                            SessionManagerLogging.WriteErrorLogEntry("An error occurred while setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: " +
                                                "The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() +
                                                "'.");
                                        }
                                    }
                                }
                            }

                            // Released whenever a handle was obtained, whether or not the
                            // programming steps succeeded.
                            CodeMeterApi.CmRelease(handleLicense);

                            // Update wrapped license entry information to get fresh information.
                            this.CollectDynamicData();

                            // Raised after the refresh even if a step above failed, so listeners
                            // should read UserData and UserDataDefined to see what the license now
                            // holds.
                            this.OnPropertyChanged("UserData");
                        }
                        else
                        {
                            // Without a handle nothing is written, no refresh happens and no event
                            // is raised.
                            SessionManagerLogging.WriteInfoLogEntry("Property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: Could not get a valid " +
                                "handle. (This does not have to be an error e.g. if trying to get a handle for a local license on a CmContainer in the " +
                                "LAN.) Method will return null. The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() +
                                "'.");
                        }
                    }
                }
                catch (Exception e)
                {
                    SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData. " +
                        "The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.", e);
                }

                SessionManagerLogging.WriteInfoLogEntry("Setting property torneTec.SessionManager.Licensing.CmLicenseEntry.UserData: End");
            }
        }

        internal bool UserDataDefined
        {
            get
            {
                return this.userDataDefined;
            }
        }

        internal List<CmBorrowedLicenseInfo> BorrowedItemsInfo
        {
            get
            {
                // Built anew on every read from the history captured by CollectDynamicData. Only
                // aborted and in-use-transit records are included, and an empty history gives an
                // empty list.
                List<CmBorrowedLicenseInfo> borroworList = new List<CmBorrowedLicenseInfo>();
                foreach (CodeMeter.CmLtHistory h in this.transferHistory)
                {
                    if (h.Status == CodeMeter.CmLtHistory.HistoryStatus.cmLtAborted ||
                        h.Status == CodeMeter.CmLtHistory.HistoryStatus.cmLtInUseTransit)
                    {
                        borroworList.Add(new CmBorrowedLicenseInfo(h));
                    }
                }

                return borroworList;
            }
        }

        internal uint BorrowedItemsCount
        {
            get
            {
                // Both borrow counts come from the matched info cluster and read 0 when none was
                // found.
                if (this.infoCluster == null)
                {
                    return 0;
                }

                return this.infoCluster.UsedLicenses;
            }
        }

        internal uint BorrowableItemsCount
        {
            get
            {
                if (this.infoCluster == null)
                {
                    return 0;
                }

                return this.infoCluster.FreeLicenses;
            }
        }

        internal string TransferId
        {
            get
            {
                // Hex form of the wrapped entry's transfer id.
                return this.wrappedEntry.TransferId.ToHexString();
            }
        }

        /// <summary>
        /// List of containers which can borrow a license from this container.
        /// </summary>
        public List<string> BorrowTargetContainers
        {
            get
            {
                // Computed on the first read and cached for the object's lifetime; entries that
                // are not borrow servers get an empty list.
                if (this.borrowTargetContainers == null)
                {
                    this.borrowTargetContainers = new List<string>();
                    if (this.IsBorrowServer)
                    {
                        foreach (string targetId in this.transferOptions.TargetIds)
                        {
                            // NUL characters are trimmed from both ends of each id, and ids that
                            // are empty afterwards are skipped.
                            var nonEmptyId = targetId.Trim('\0');
                            if (!string.IsNullOrEmpty(nonEmptyId))
                            {
                                this.borrowTargetContainers.Add(nonEmptyId);
                            }
                        }
                    }
                }

                return this.borrowTargetContainers;
            }
        }


        // determined by license monitoring in order to display notification to user
        internal CmBorrowedLicenseInfo LatestNewBorrowInfo { get; set; }

        internal static bool IsLicAdminLicenseAvailable
        {
            get
            {
                // Tries a local, read-only access to product code 1333 under Constants.FirmCode.
                // The handle is released at once, and only whether it could be opened is reported.
                CodeMeter.CmAccess2 cmAccess = new CodeMeter.CmAccess2();
                cmAccess.Ctrl |= CodeMeter.CmAccess.Option.CmAccessReadOnly;
                cmAccess.FirmCode = Constants.FirmCode;
                cmAccess.ProductCode = 1333;
                CodeMeter.CmAccessOption cmAccessOption = CodeMeter.CmAccessOption.Local;
                CodeMeter.HCMSysEntry licAdminLicense = CodeMeterApi.CmAccess2(cmAccessOption, cmAccess);
                if (licAdminLicense != null)
                {
                    CodeMeterApi.CmRelease(licAdminLicense);
                    return true;
                }

                return false;
            }
        }

        public bool IsUseLess
        {
            // True when the borrow has expired, the expiration time is reached or the usage period
            // has expired; an ended maintenance period does not count.
            get => this.BorrowExpired || this.ExpirationTimeReached || this.UsagePeriodExpired;
        }

        internal ushort ProductItemRef
        {
            get
            {
                return this.wrappedEntry.ProductItemRef;
            }
        }

        internal ushort ModuleRef
        {
            get
            {
                return this.wrappedEntry.ModuleRef;
            }
        }

        internal bool IsModuleItem
        {
            get
            {
                // An entry whose ProductItemRef differs from its ModuleRef is a module item.
                // Module items are never borrow clients or servers and never provide a ticket id.
                return !(this.wrappedEntry.ProductItemRef == this.wrappedEntry.ModuleRef);
            }
        }

        internal CmLicenseEntry ModuleItemParent
        {
            get
            {
                return this.moduleItemParent;
            }
        }

        internal bool ExpirationTimeNonExpiredUserNotification { get; private set; }

        internal bool ExpirationTimeExpiredUserNotification { get; private set; }

        internal bool MaintenancePeriodEndNonExpiredUserNotification { get; private set; }

        internal bool MaintenancePeriodEndExpiredUserNotification { get; private set; }

        internal bool UsagePeriodEndNonExpiredUserNotification { get; private set; }

        internal bool UsagePeriodEndExpiredUserNotification { get; private set; }

        internal bool BorrowExpirationTimeNonExpiredUserNotification { get; private set; }

        internal bool BorrowExpirationTimeExpiredUserNotification { get; private set; }

        internal bool HasNonExpiredWarnUserNotification
        {
            get
            {
                // The warning group covers expiration, usage period and borrow expiry; maintenance
                // flags feed only the info group.
                return this.ExpirationTimeNonExpiredUserNotification || this.UsagePeriodEndNonExpiredUserNotification || this.BorrowExpirationTimeNonExpiredUserNotification;
            }
        }

        internal bool HasExpiredWarnUserNotification
        {
            get
            {
                return this.ExpirationTimeExpiredUserNotification || this.UsagePeriodEndExpiredUserNotification || this.BorrowExpirationTimeExpiredUserNotification;
            }
        }

        internal bool HasNonExpiredInfoUserNotification
        {
            get
            {
                // The info group holds only the maintenance-period flags.
                return this.MaintenancePeriodEndNonExpiredUserNotification;
            }
        }
        internal bool HasExpiredInfoUserNotification
        {
            get
            {
                return this.MaintenancePeriodEndExpiredUserNotification;
            }
        }

        internal bool HasInfoUserNotification
        {
            get
            {
                return this.HasNonExpiredInfoUserNotification || this.HasExpiredInfoUserNotification;
            }
        }

        internal bool HasWarnUserNotification
        {
            get
            {
                return this.HasNonExpiredWarnUserNotification || this.HasExpiredWarnUserNotification;
            }
        }

        internal bool HasExpiredUserNotification
        {
            get
            {
                return this.HasExpiredInfoUserNotification || this.HasExpiredWarnUserNotification;
            }
        }

        internal bool HasNonExpiredUserNotification
        {
            get
            {
                return this.HasNonExpiredInfoUserNotification || this.HasNonExpiredWarnUserNotification;
            }
        }

        internal bool HasAnyUserNotification
        {
            get
            {
                // True when any of the eight flags set by DetermineUserNotificationInfos is true.
                return this.HasExpiredUserNotification || this.HasNonExpiredUserNotification;
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Collect ticket information from data server. The collected information is processed by the CmTicket constructor after successful collection.
        /// </summary>
        /// <returns>A <c>CallResult</c> value with the collection result.</returns>
        internal CallResult CollectTicket()
        {
            // State is reset and ticketCollected is set before anything can fail, so even a thrown
            // exception leaves Ticket null and stops later automatic retries through the Ticket
            // getter.
            try
            {
                this.ticket = null;
                this.ticketDeterminationInfo = new CallResult();
                this.ticketCollected = true;

                // An empty id skips the gateway, and the method returns the default CallResult
                // created above.
                string ticketid = this.TicketId;

                if (!string.IsNullOrEmpty(ticketid))
                {
                    var jsonCall = new Licensing.Gateway.JsonCall();
                    this.ticketDeterminationInfo = jsonCall.GetTicketInformation(ticketid, out var receivedTicketInfo);

                    // Only an Ok call result builds a CmTicket. Any other type leaves Ticket
                    // null and logs an error.
                    if (this.ticketDeterminationInfo.Type == CallResultType.Ok)
                    {
                        this.ticket = new CmTicket(receivedTicketInfo);
                    }
                    else
                    {
                        SessionManagerLogging.WriteErrorLogEntry(this.GetType(), "Could not retrieve ticket information for TicketId '" + ticketid + "'. Ticket property will remain null.");
                    }
                }
                else
                {
                    SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "No TicketId available. Ticket property will remain null.");
                }

                // Both events fire whether or not a ticket was obtained, but not when an exception
                // occurred earlier in the block.
                this.OnPropertyChanged("Ticket");
                this.OnPropertyChanged("TicketDeterminationInfo");
            }
            catch (Exception e)
            {
                SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, e);
            }

            return this.ticketDeterminationInfo;
        }

        internal CodeMeter.HCMSysEntry GetHandleLicense(bool avoidErrorLogs = false)
        {
            // Opens a handle for the wrapped entry; the caller must release a non-null result with
            // CmRelease.
            var result = this.GetHandleLicense(this.wrappedEntry, avoidErrorLogs);
            return result;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Determines whether objects equal.
        /// </summary>
        public bool Equals(CmLicenseEntry x, CmLicenseEntry y)
        {
            // Two entries count as equal when both are non-null and share the product item
            // reference; container and firm code are not compared.
            return x != null && y != null && x.wrappedEntry.ProductItemRef == y.wrappedEntry.ProductItemRef;
        }

        public int GetHashCode(CmLicenseEntry obj)
        {
            return obj.GetHashCode();
        }
        #endregion
    }
}
