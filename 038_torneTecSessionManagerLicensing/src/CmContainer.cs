using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CodeMeter;
using torneTec.SessionManager.Licensing.Gateway;
using torneTec.SessionManager.Licensing.Properties;

namespace torneTec.SessionManager.Licensing
{
	/// <summary>
	/// Container object (Wibu Systems).
	/// </summary>
	internal class CmContainer : INotifyPropertyChanged
	{
		/// <summary>
		/// The wrapped CodeMeter container item info.
		/// </summary>
		private CmContainerInfo wrappedItem;

		/// <summary>
		/// Static instance of the Code Meter API instance.
		/// </summary>
		private static Api codeMeterApi;

		/// <summary>
		/// Box status of the Code Meter container.
		/// </summary>
		private CmBoxStatus boxStatus = null;

		/// <summary>
		/// The license entries.
		/// </summary>
		private readonly ObservableCollection<CmLicenseEntry> licenseEntries = new ObservableCollection<CmLicenseEntry>();

		/// <summary>
		/// The returned license entries.
		/// </summary>
		private readonly ObservableCollection<CmLicenseEntry> returnedLicenseEntries = new ObservableCollection<CmLicenseEntry>();

		/// <summary>
		/// A subset list of the license entries containing all items with accessible license handle for the license server.
		/// </summary>
		private readonly ObservableCollection<CmLicenseEntry> licenseEntriesAccessibleOnly = new ObservableCollection<CmLicenseEntry>();
		
		/// <summary>
		/// The name.
		/// </summary>
		private string name = string.Empty;

		/// <summary>
		/// The torneTec activation code ActId type.
		/// </summary>
		/// <remarks>Only valid for Ufc container (Software or CmDongles). Especially not valid for Pre Ufc CmDongles. Stays empty if not relevant.</remarks>
		private string actId = "n/a";

		/// <summary>
		/// The pre UFC wibu key id item.
		/// </summary>
		private CmLicenseEntry ufcWibuKeyIdItem;

		/// <summary>
		/// The indicator whether the wibu key id item has already been collected.
		/// </summary>
		private bool isUfcWibuKeyIdItemCollected;

		/// <summary>
		/// The pre UFC wibu key id item.
		/// </summary>
		private CmLicenseEntry preUfcWibuKeyIdItem;

		/// <summary>
		/// The indicator whether the wibu key id item has already been collected.
		/// </summary>
		private bool isPreUfcWibuKeyIdItemCollected;

		/// <summary>
		/// Flag indicating whether this container has a product code 3 pre UFC license entry. 
		/// </summary>
		private bool hasPreUfcTornetecIdItem;

		/// <summary>
		/// The indicator whether the pre UFC torneTec id item has already been collected.
		/// </summary>
		private bool isPreUfcTornetecIdItemCollected;

		/// <summary>
		/// Flag indicating whether this container has a product code 3 license entry. 
		/// </summary>
		private bool hasUfcTornetecIdItem;

		/// <summary>
		/// The indicator whether the wibu key id item related to the Ufc FirmCode has already been collected.
		/// </summary>
		private bool isUfcTornetecIdItemCollected;

		/// <summary>
		/// Flag indicating whether this container has a zero firm access counter (black listed container).
		/// <remarks>If a container has got such a firm code counter sitation, no operation on the container is possible anymore.</remarks>
		/// </summary>
		private bool isBlacklisted;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="CmContainer" /> class.
		/// </summary>
		/// <param name="containerInfo">The CmContainerInfo item to be wrapped by this class instance.</param>
		internal CmContainer(CmContainerInfo containerInfo)
		{
			// The wrapped item must be assigned before Initialize, which reads all data from it.
			// Initialize logs and swallows its own exceptions.
			this.wrappedItem = containerInfo;
			this.Initialize();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize()
		{
			// Any exception is logged and swallowed. The instance then keeps whatever was filled
			// in before the failure.
			try
			{
				string wrappedContainerInfo = "Serial of wrapped CmContainer: " + this.wrappedItem.BoxMask.ToString() + "-" + this.wrappedItem.SerialNumber.ToString();
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.Initialize: Start. " + wrappedContainerInfo);

				// The collections are cleared rather than replaced, so views bound to these
				// ObservableCollection instances keep working across Refresh.
				this.licenseEntries.Clear();
				this.licenseEntriesAccessibleOnly.Clear();
				this.returnedLicenseEntries.Clear();
				this.name = string.Empty;
				// isBlacklisted starts false and is set only when the firm item opens, so a
				// container without that firm item is never treated as black listed.
				this.isBlacklisted = false;

				// Special handling of actId for Ufc container (Wibu dongles and software container).
				if (this.Type == CmContainerType.Box)
				{
					// Dongles get the fixed ActId "1000", which Description and
					// GetContainerTypeName map to CmDongle. Software containers read their ActId
					// from CmActLicenseInfo2 below.
					this.actId = "1000";
				}

				// The name is first looked up through firm code 0. Only when that handle cannot be
				// opened is the text of the first firm item of this container's FirmCode used.
				uint pdmFirmItemReferenceFirmCode = 0;
				HCMSysEntry handleFirmItemPdmName = GetHandleFirmItem(pdmFirmItemReferenceFirmCode);
				if (handleFirmItemPdmName != null)
				{
					// The handle is released after reading the name, so the firm item handle
					// opened below is a separate one.
					CmBoxEntry pdmFirmItemReferenceResult = (CmBoxEntry)CodeMeterApi.CmGetInfo(handleFirmItemPdmName, CmGetInfoOption.BoxItemInfoEntry);
					this.name = pdmFirmItemReferenceResult.FirmItemText;
					CodeMeterApi.CmRelease(handleFirmItemPdmName);
				}
				else
				{
					// If there is no Pdm item in a ufc container, we get the name of the ufc item
					var handleFirmItemUfc = GetHandleFirmItem();
					if (handleFirmItemUfc != null)
					{
						CmGetBoxContentsOption option = CmGetBoxContentsOption.Firmitem;
						var firmItemReferenceResult = CodeMeterApi.CmGetBoxContents2(handleFirmItemUfc, option, 0, this.wrappedItem.WrappedItem);

						// A null or empty result leaves the name as the empty string set above.
						if (firmItemReferenceResult != null && firmItemReferenceResult.Length > 0)
						{
							this.name = firmItemReferenceResult[0].FirmItemText;
						}

						CodeMeterApi.CmRelease(handleFirmItemUfc);
					}
				}

				var handleFirmItem = GetHandleFirmItem();

				if (handleFirmItem != null)
				{
					// if the firm item has been opened correctly, the box status can be requested even for new unprogrammed containers
					this.boxStatus = (CmBoxStatus)CodeMeterApi.CmGetInfo(handleFirmItem, CmGetInfoOption.BoxStatus);

					// Only entries of this container's FirmCode are listed. They are copied into a
					// list so the parent lookups below can search all of them.
					var contents = CodeMeterApi.CmGetBoxContents2(handleFirmItem, CmGetBoxContentsOption.Firmitem, this.FirmCode, this.wrappedItem.WrappedItem);

					var adjustedContents = new List<CmBoxEntry2>();
					adjustedContents.AddRange(contents);

					// Product item infos are matched to entries by ProductItemRef. An entry
					// without a match gets a null pi.
					var pis = (CmPiEntryBase[])CodeMeterApi.CmGetInfo(handleFirmItem, CmGetInfoOption.ProductItemInfoExtended);

					foreach (var boxEntry in adjustedContents)
					{
						// Entries with SetPios of 0 are skipped and never appear in any of the
						// three collections.
						if (boxEntry.SetPios > 0)
						{
							var pi = pis.FirstOrDefault(item => item.ProductItemRef == boxEntry.ProductItemRef);

							CmLicenseEntry licenseEntry;

							// When ProductItemRef differs from ModuleRef, the entry lives inside
							// another item. Its parent must be among the listed contents;
							// otherwise First throws, and the remaining entries are not read.
							if (boxEntry.ProductItemRef != boxEntry.ModuleRef)
							{
								// in this case we have an item embedded in another item (like in Wibu DEMO9-Dongles: PIM->Autostart->WO)

								var parentBoxEntry = adjustedContents.First(item => item.ProductItemRef == boxEntry.ModuleRef);
								licenseEntry = new CmLicenseEntry(
									this,
									boxEntry,
									pi,
									parentBoxEntry,
									pis.First(item => item.ProductItemRef == parentBoxEntry.ProductItemRef));
							}
							else
							{
								licenseEntry = new CmLicenseEntry(this, boxEntry, pi);
							}

							// filter returned borrowed license entries
							if (licenseEntry.IsReturnedBorrowed)
							{
								// Returned borrowed entries go only to ReturnedLicenseEntries and
								// are excluded from both LicenseEntries and
								// LicenseEntriesAccessibleOnly.
								this.ReturnedLicenseEntries.Add(licenseEntry);
							}
							else
							{
								// Note: Until now we didn't filter non accessible license entries because this way, license entries will be
								// guaranteed to be the same for all methods which call this method ( Refresh() ).
								this.licenseEntries.Add(licenseEntry);

								if (licenseEntry.IsLicenseHandleAccessible)
								{
									// LicenseEntriesAccessibleOnly is always a subset of
									// LicenseEntries, in the same order.
									this.licenseEntriesAccessibleOnly.Add(licenseEntry);
								}
							}
						}
					}

					// Special handling of actId for Ufc container (software container )
					if (this.Type != CmContainerType.Box)
					{
						// Only software containers read CmActLicenseInfo2. When it is null, the
						// ActId keeps its previous value.
						var info2 = (CmActLicenseInfo2)CodeMeterApi.CmGetInfo(handleFirmItem, CmGetInfoOption.CmActLicenseInfo2);

						if (info2 != null)
						{
							this.actId = info2.CmActId;
						}
					}

					// Black listing
					CmBoxEntry firmBox = (CmBoxEntry)CodeMeterApi.CmGetInfo(handleFirmItem, CmGetInfoOption.BoxItemInfoEntry);

					// A FirmAccessCounter of 0 marks the container as black listed.
					// IsTornetecContainer and IsTornetecBorrowContainer then return false.
					this.isBlacklisted = firmBox.FirmAccessCounter < 1;

					CodeMeterApi.CmRelease(handleFirmItem);
				}
				else
				{
					// A missing firm item is logged as info only. boxStatus keeps its previous
					// value, and the collections stay empty.
					SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.Initialize: Could not get a valid firm item handle for the firm item '" + this.FirmCode.ToString() + "'. (This is no error if the containe does not have such firm item.) The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
				}

				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.Initialize: End. " + wrappedContainerInfo);
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.Initialize.", ex);
			}
		}

		/// <summary>
		/// Re-initializes this instance and notifies the related property container objects.
		/// </summary>
		/// <param name="newSerial">An optional serial number to be used to get a new container information to initialize. An empty or 0 value means this container's  existing serial number will be used.</param>
		/// <remarks>The container instance's old serial number value will serve for identification in case the serial number has changed.</remarks>
		internal void Refresh(uint newSerial = 0)
		{
			// Exceptions are logged and swallowed, and the instance keeps its current data.
			try
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.Refresh: Start. (SerialNumber=" + this.SerialNumber + ").");

				if (newSerial != 0)
				{
					SessionManagerLogging.WriteInfoLogEntry("A CmContainer with this specified serial will be used for initialization: '" + newSerial.ToString() +"'.");
				}
				
				// Once  a container has been changed, we will have to reset all container internal cache collecting flags
				this.isPreUfcWibuKeyIdItemCollected = false;
				this.isUfcWibuKeyIdItemCollected = false;
				this.isUfcTornetecIdItemCollected = false;
				this.isPreUfcTornetecIdItemCollected = false;
				
				// Get the actual wrapped CodeMeter container
				CmGetBoxesOption option = this.Type == CmContainerType.Box ? CmGetBoxesOption.Dongle : CmGetBoxesOption.Act;
				// The container is looked up again in the list matching its type and location. A
				// LAN container that is now also visible locally is excluded from the LAN list and
				// will not be found.
				var newContainers = this.Location == CmContainerLocation.Local ? CmContainer.GetLocalContainers(option) : CmContainer.GetLanContainers(option);

				CmContainerInfo newContainer = null;
				foreach (CmContainerInfo containerInfo in newContainers)
				{
					// With newSerial 0 the old serial number is matched; otherwise only newSerial
					// is. Only the serial number is compared, not the box mask, and the first
					// match wins.
					if ((newSerial == 0 && containerInfo.SerialNumber == this.wrappedItem.SerialNumber) || (containerInfo.SerialNumber == newSerial))
					{
						newContainer = containerInfo;
						break;
					}
				}

				if (newContainer == null)
				{
					// When no container matches, nothing is re-read and no notifications are
					// raised.
					SessionManagerLogging.WriteErrorLogEntry("An error occurred at method tornetec.SessionManager.Licensing.CmContainer.Refresh: Could not get a CmBoxInfo to update this CmContainer. CmContainer will keep its former information for the wrapped CmBoxInfo.");
				}
				else
				{
					// The wrapped item must be replaced before Initialize, which reads everything
					// from it.
					this.wrappedItem = newContainer;
					this.Initialize();

					// if something changed, notify property objects
					this.OnPropertyChanged(string.Empty);

					// notify that a container has been refreshed
					ContainerRefreshed?.Invoke(this, System.EventArgs.Empty);
				}

				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.Refresh: End. (SerialNumber=" + this.SerialNumber + ").");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.Refresh.", ex);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the Ufc firm code or the pre Ufc based on the serial number of this container.
		/// </summary>
		/// <value>
		/// The FirmCode to be used to access a firm item, depending on container type.
		/// </value>
		internal uint FirmCode
		{
			get
			{
				// The serial string has the form BoxMask-Serial. Any container with box mask 2,
				// e.g. "2-1234567", uses PreUfcFirmCode; "20-…" or "3-…" use Constants.FirmCode.
				return this.SerialNumber.StartsWith("2-") ? Constants.PreUfcFirmCode : Constants.FirmCode;
			}
		}

		/// <summary>
		/// Gets the flag indicating whether this container has a zero firm access counter (black listed container).
		/// <remarks>If a container has got such a firm code counter sitation, no operation on the container is possible anymore.</remarks>
		/// </summary>
		/// <value>
		/// If true, the relevant container is marked as black listed and no operation can be done with it.
		/// </value>
		internal bool IsBlacklisted
		{
			get
			{
				return this.isBlacklisted;
			}
		}

		/// <summary>
		/// Gets the a CodeMeter activation ActID.
		/// </summary>
		/// <value>
		/// The CodeMeter activation ActID or an empty string if the container cannot provide an activation ActID.
		/// </value>
		internal string ActId
		{
			get
			{
				return this.actId;
			}
		}

		internal string Description
		{
			get
			{
				// Any ActId not listed here, including the initial "n/a", yields an empty
				// description.
				switch (this.ActId)
				{
					case "1000":
						return Resources.CmContainer_Description_CmActIdDongle;  // CmDongle

					case "2100":
						return Resources.CmContainer_Description_CmActIdActDefault;  // torneTec Activation Container

					case "2101":
						return Resources.CmContainer_Description_CmActIdActArchive;  // torneTec Archive Container

					case "2201":
						return Resources.CmContainer_Description_CmActIdActBorrowTarget;  // torneTec Borrow Container

					case "2200":
						return Resources.CmContainer_Description_CmActIdActCrypt;  // torneTec Crypt Container

					default: // Custom container
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets a text containing the container type name corresponding to the container's activation code ActId type.
		/// </summary>
		/// <value>
		/// The type name. 
		/// </value>
		internal string ContainerTypeName
		{
			get
			{
				return GetContainerTypeName(this.ActId);
			}
		}

		/// <summary>
		/// Determines whether this instance is the torneTec Ufc-based container.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is the torneTec Ufc-based container; otherwise, <c>false</c>.
		/// </value>
		internal bool IsTornetecContainer
		{
			get
			{
				// The black list check comes before the cache, so a black listed container is
				// never scanned and nothing is cached for it.
				if (this.IsBlacklisted)
				{
					// this method possibly gets used often, especially within CmDataBasket.IsReadyForTornetec,
					// therefore we do not extra log the skipping by black listing
					return false;
				}

				// The scan result is cached until Refresh resets isUfcTornetecIdItemCollected, so
				// LicenseEntries is scanned only once per refresh.
				if (!this.isUfcTornetecIdItemCollected)
				{
					this.hasUfcTornetecIdItem = false;

					// Containers using PreUfcFirmCode never count as torneTec containers here,
					// even if they hold a product code 3 entry.
					if (this.FirmCode == Constants.FirmCode)
					{
						foreach (CmLicenseEntry licenseEntry in this.LicenseEntries)
						{
							if (licenseEntry.ProductCode == 3)
							{
								this.hasUfcTornetecIdItem = true;
							}
						}
					}
	
					this.isUfcTornetecIdItemCollected = true;
				}
				
				return this.hasUfcTornetecIdItem;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is the torneTec borrow license container.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is the torneTec borrow license container; otherwise, <c>false</c>.
		/// </value>
		internal bool IsTornetecBorrowContainer
		{
			get
			{
				// The borrow container is identified by ActId "2201", which GetContainerTypeName
				// maps to the torneTec Borrow Container.
				return !this.IsBlacklisted && this.FirmCode == Constants.FirmCode && this.ActId == "2201";
			}
		}

		/// <summary>
		/// Gets the static  Code Meter core API instance.
		/// </summary>
		/// <value>
		/// WibuCmNET instance.
		/// </value>
		private static Api CodeMeterApi
		{
			get
			{
				// The Api instance is created on first use and then shared by all containers and
				// static methods.
				if (codeMeterApi == null)
				{
					codeMeterApi = new Api();

					SessionManagerLogging.WriteInfoLogEntry("Property tornetec.SessionManager.Licensing.CmContainer.CodeMeterApi: Created CodeMeter.Api instance.");
				}

				return codeMeterApi;
			}
		}

		/// <summary>
		/// Gets a container's serial number.
		/// </summary>
		/// <value>
		/// The string representation of the container's serial number BoxMask-Serial.
		/// </value>
		internal string SerialNumber
		{
			get
			{
				return ExtensionMethods.SerialNumber(this.wrappedItem);
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance has a valid WibuKeyId value based on its pre UFC WibuKeyId product item.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has a valid WibuKeyId value; otherwise, <c>false</c>.
		/// </value>
		internal bool HasWibuKeyId
		{
			get
			{
				// Reading this property triggers the cached pre UFC lookup. That lookup opens a
				// firm item handle on the first access after a refresh.
				return this.PreUfcWibuKeyIdItem != null;
			}
		}

		/// <summary>
		/// Gets a container's WibuKeyId based on its serial number and its pre UFC WibuKeyId product item.
		/// </summary>
		/// <value>
		/// The WibuKeyId or 0 if the container has no such product item.
		/// </value>
		public uint WibuKeyId
		{
			get
			{
				uint keyId = 0;

				try
				{
					var item = this.PreUfcWibuKeyIdItem;

					if (item != null && item.ProtectedData != null)
					{
						// Exactly four bytes are read. Shorter data is padded with zeros; longer
						// data makes CopyTo throw, and the property returns 0.
						byte[] protectedData = new byte[4];
						item.ProtectedData.CopyTo(protectedData, 0);
						// BitConverter uses the machine byte order, little endian on x86 and x64.
						// For example, bytes 01 00 00 00 give 1.
						keyId = System.BitConverter.ToUInt32(protectedData, 0);
					}
				}
				catch (System.Exception ex)
				{
					SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, "Property will return an empty string.", ex, "WibuKeyId");
				}

				return keyId;
			}
		}

		/// <summary>
		/// Gets the container's version.
		/// </summary>
		/// <value>
		/// The container's version.
		/// </value>
		internal string Version
		{
			get
			{
				return this.WrappedItem.Version();
			}
		}

		/// <summary>
		/// Gets the container's name.
		/// </summary>
		/// <value>
		/// The container name.
		/// </value>
		internal string Name
		{
			get
			{
				return this.name;
			}
		}

		/// <summary>
		/// Gets the container type.
		/// </summary>
		/// <value>
		/// The container's container type.
		/// </value>
		internal CmContainerType Type
		{
			get
			{
				return this.wrappedItem.Type;
			}
		}

		/// <summary>
		/// Gets the  container location.
		/// </summary>
		/// <value>
		/// The container's container location.
		/// </value>
		internal CmContainerLocation Location
		{
			get
			{
				return this.wrappedItem.Location;
			}
		}

		/// <summary>
		/// Gets the name of the server where the container is hosted.
		/// </summary>
		/// <value>
		/// The name of the server.
		/// </value>
		internal string ServerName
		{
			get
			{
				return this.wrappedItem.ServerName;
			}
		}

		/// <summary>
		/// Gets the wrapped item.
		/// </summary>
		/// <value>
		/// The (embedded) wrapped item.
		/// </value>
		internal CmContainerInfo WrappedItem
		{
			get
			{
				return this.wrappedItem;
			}
		}

		/// <summary>
		/// Gets the license entries.
		/// <remarks>The PIMs which are embedded in Wibu Demo9 dongles are able to be filtered out during the initialization process based on the 'implicit' value of the container's respective Product Item.</remarks>
		/// </summary>
		/// <value>
		/// The license entries.
		/// </value>
		internal ObservableCollection<CmLicenseEntry> LicenseEntries
		{
			get
			{
				return this.licenseEntries;
			}
		}
		
		/// <summary>
		/// Gets the returned license entries.
		/// </summary>
		/// <value>
		/// The returned license entries.
		/// </value>
		internal ObservableCollection<CmLicenseEntry> ReturnedLicenseEntries
		{
			get
			{
				return this.returnedLicenseEntries;
			}
		}

		/// <summary>
		/// Gets a restricted version of the LicenseEntries list containing all items only which do provide a valid license handle for the server.
		/// </summary>
		/// <value>
		/// LicenseEntries list filtered by all items which do provide a valid handle for th server.
		/// </value>
		internal ObservableCollection<CmLicenseEntry> LicenseEntriesAccessibleOnly
		{
			get
			{
				return this.licenseEntriesAccessibleOnly;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a firmware update is required in general.
		/// </summary>
		/// <value>
		///   <c>true</c> if a firmware update is required; otherwise, <c>false</c>.
		/// </value>
		internal bool FirmwareUpdateRequired
		{
			get
			{
				// Only dongles are checked. Software containers and box mask 2 containers never
				// require a firmware update.
				if (this.Type != CmContainerType.Box || this.WrappedItem.BoxMask == 2)
				{
					return false;
				}

				// The firmware must be at least 4.10. Versions 3.x and 4.9 need an update; 4.10
				// and 5.0 do not.
				if (this.WrappedItem.MajorVersion < 4)
				{
					return true;
				}

				if (this.WrappedItem.MajorVersion > 4)
				{
					return false;
				}

				return this.WrappedItem.MinorVersion < 10;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this container is not supported and requires PreUfcFirmItem migration.
		/// </summary>
		/// <value>
		///   <c>true</c> if this container requires PreUfc firm item migration; otherwise, <c>false</c>.
		/// </value>
		internal bool MigrationRequired
		{
			get
			{
				if (this.Type != CmContainerType.Box)
				{
					return false;
				}

				// Wibu pre UFC container do have a valid serial numbers starting with '2-'
				if (this.SerialNumber.StartsWith("2-"))
				{
					// Pre UFC dongles need migration only when they carry a pre UFC product code 3
					// entry or a pre UFC wibu key id entry.
					return this.HasPreUfcTornetecIdItem || this.PreUfcWibuKeyIdItem != null;
				}

				// Box mask 2 was decided above by its firm items, so only masks 0 and 1 end here.
				if (this.WrappedItem.BoxMask < 3)
				{
					// o-series cannot be migrated and have therefore no migration required
					return false;
				}

				if (this.PreUfcWibuKeyIdItem != null)
				{
					// Wibu 7.x SmartShields can be torneTec Ufc and pre Ufc or weak container both. As we most likely need a migration of their ACT item here,
					// we also search for a pre Ufc wibu key id item and we can filter out containers which are already migrated.
					return this.UfcWibuKeyIdItem == null || this.IsTornetecContainer == false;
				}

				// weak Wibu container stay constant over UFC and pre UFC systems. Therefore smartshield containers without wibu key id item saving their 
				// torneTec Ufc license code item already have been migrated and do not require any further operation
				return this.IsTornetecContainer == false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this container is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if this container is active; otherwise, <c>false</c>.
		/// </value>
		internal bool IsActive
		{
			get
			{
				// Without a box status, i.e. when no firm item could be opened, the container
				// counts as inactive. Otherwise bit 4096 of the status must be set.
				return this.boxStatus != null && ((int)this.boxStatus.Status & 4096) == 4096;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this container supports a flash led call.
		/// </summary>
		/// <value>
		///   <c>true</c> if this LED flash command is supported; otherwise, <c>false</c>.
		/// </value>
		internal bool SupportsFlashLed
		{
			get
			{
				// for acts we will not support it at the moment. It would need to open the FirmItem because Cmact is not supporting it, but it is unclear how to solve that.
				return this.Type == CmContainerType.Box && this.Location == CmContainerLocation.Local;
			}
		}

		/// <summary>
		/// Gets an indicator whether this container supports the rename operation.
		/// </summary>
		/// <value>
		///   <c>true</c> if the container is local and it is a physical container; otherwise, <c>false</c>.
		/// </value>
		public bool SupportsRename
		{
			// Only local dongles can be renamed, matching the local programming used by SetName.
			get => this.Type == CmContainerType.Box && this.Location == CmContainerLocation.Local;
		}

		/// <summary>
		/// Gets the wibu key identifier item related to the Ufc FirmCode.
		/// </summary>
		/// <value>
		/// The pre UFC wibu key identifier item; null if there is no such item.
		/// </value>
		internal CmLicenseEntry UfcWibuKeyIdItem
		{
			get
			{
				// Cached until Refresh resets the flag. A null result is cached too, so a missing
				// item is looked up only once per refresh.
				if (!this.isUfcWibuKeyIdItemCollected)
				{
					this.ufcWibuKeyIdItem = this.GetLicenseEntry(1);
					this.isUfcWibuKeyIdItemCollected = true;
				}

				return this.ufcWibuKeyIdItem;
			}
		}

		/// <summary>
		/// Gets the wibu key identifier item related to the PreUfc FirmItem.
		/// </summary>
		/// <value>
		/// The pre UFC wibu key identifier item; null if there is no such item.
		/// </value>
		internal CmLicenseEntry PreUfcWibuKeyIdItem
		{
			get
			{
				if (!this.isPreUfcWibuKeyIdItemCollected)
				{
					// Same caching as UfcWibuKeyIdItem, but read from the pre UFC firm item
					// reference.
					this.preUfcWibuKeyIdItem = this.GetLicenseEntry(1, true);
					this.isPreUfcWibuKeyIdItemCollected = true;
				}

				return this.preUfcWibuKeyIdItem;
			}
		}

		/// <summary>
		/// Determines whether this instance has a wibu key identifier item in the UFC firm item.
		/// </summary>
		internal bool HasUfcWibuKeyId()
		{
			return this.UfcWibuKeyIdItem != null;
		}

		/// <summary>
		/// Determines whether this instance has a wibu key identifier item in the pre UFC firm item that has no usage period.
		/// </summary>
		internal bool HasPreUfcWibuKeyIdWithoutUsagePeriod()
		{
			return this.PreUfcWibuKeyIdItem != null && !this.PreUfcWibuKeyIdItem.UsagePeriodDefined;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has a pre UFC product code 3 license entry.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has a pre UFC product code 3 license entry; otherwise, <c>false</c>.
		/// </value>
		internal bool HasPreUfcTornetecIdItem
		{
			get
			{
				if (!this.isPreUfcTornetecIdItemCollected)
				{
					// Both a found and a missing result are cached until the next Refresh.
					this.hasPreUfcTornetecIdItem = this.GetLicenseEntry(3, true) != null;
					this.isPreUfcTornetecIdItemCollected = true;
				}

				return this.hasPreUfcTornetecIdItem;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance can be deleted (TORNETEC crypt container or empty containers of custom type).
		/// </summary>
		/// <value>
		///   <c>true</c> if deletable; otherwise, <c>false</c>.
		/// </value>
		internal bool CanBeDeleted
		{
			get
			{
				// Only local software containers of Constants.FirmCode qualify. They must be
				// empty, or their single entry must be the product code 3 item.
				return this.Location == CmContainerLocation.Local && this.Type == CmContainerType.Act && this.FirmCode == Constants.FirmCode &&
					(this.LicenseEntries.Count == 0 ||
					(this.IsTornetecContainer && this.LicenseEntries.Count == 1));
			}
		}

		/// <summary>
		/// Indicates that a container has been refreshed and its refresh operation is finished.
		/// </summary>
		internal static event System.EventHandler ContainerRefreshed;

		/// <summary>
		/// Notifies via this event whenever a property has been changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Private methods
		/// <summary>
		/// Gets the handle container.
		/// </summary>
		/// <returns>The opened HCMSysEntry handle for this container.</returns>
		private HCMSysEntry GetHandleContainer()
		{
			// The caller must release the returned handle with CmRelease. A null handle is logged
			// as an error.
			CmAccess2 access = new CmAccess2
			{
				BoxMask = this.WrappedItem.BoxMask,
				SerialNumber = this.WrappedItem.SerialNumber,
			};

			// we need to set this control flag to resume authentication if no passphrase is set
			access.Ctrl |= CmAccess.Option.UseGlobalConfig;

			// always log in the identified count output mode
			access.Ctrl |= CmAccess.Option.LogCtrlPreAddCountIsActivationLicenseId;

			CmAccessOption option = CmAccessOption.Local;

			// LAN containers are opened with LocalLan and the server name, local ones with Local
			// and no server name.
			if (this.Location == CmContainerLocation.LAN)
			{
				option = CmAccessOption.LocalLan;
				access.Servername = this.ServerName;
			}
			
			HCMSysEntry handle = CodeMeterApi.CmAccess2(option, access);

			if (handle == null)
			{
				SessionManagerLogging.WriteErrorLogEntry("An error occurred at method tornetec.SessionManager.Licensing.CmContainer.GetHandleContainer. Could not get a valid handle. Method will return null. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
			}

			return handle;
		}

		/// <summary>
		/// Gets a handle to CmDongle container's firm item (Global, Local).
		/// </summary>
		/// <param name="boxMask">The box mask segment of the container's serial number.</param>
		/// <param name="serialNumber">The serial segment of the container's serial number.</param>
		/// <param name="firmCode">The FirmCode.</param>
		/// <param name="containerLocation">Location of the CmContainer.</param>
		/// <param name="serverName">Servername or null for local containers.</param>
		/// <returns>A valid handle to a CmContainer; otherwise 'null' if this container does not have corresponding item.</returns>
		private static HCMSysEntry GetHandleFirmItem(ushort boxMask, uint serialNumber, uint firmCode, CmContainerLocation containerLocation, string serverName = null)
		{
			CmAccess2 access = new CmAccess2
			{
				BoxMask = boxMask,
				SerialNumber = serialNumber,
                FirmCode = firmCode,
            };

			// The server name is set whenever one is given, but the access option is LocalLan only
			// for LAN containers.
			if (!string.IsNullOrEmpty(serverName))
			{
				access.Servername = serverName;
			}

			// we need to set this control flag to resume authentication if no passphrase is set
			access.Ctrl |= CmAccess.Option.UseGlobalConfig;

			// always log in the identified count output mode
			access.Ctrl |= CmAccess.Option.LogCtrlPreAddCountIsActivationLicenseId;

			CmAccessOption option = CmAccessOption.Local;

			if (containerLocation == CmContainerLocation.LAN)
			{
				option = CmAccessOption.LocalLan;
			}

			HCMSysEntry handle = CodeMeterApi.CmAccess2(option, access);
			
			if (handle == null)
			{
				// Many containers lack a given firm item, so a null handle is logged as info, not
				// as an error.
				SessionManagerLogging.WriteInfoLogEntry(
					typeof(CmContainer), $"Could not get a valid firm item handle (firm code '{firmCode}') for CmContainer '{boxMask}-{serialNumber}'. (This does not have to be an error e.g. if the container does not have a corresponding firm item.) Method will return null. The last error of the CodeMeter API: '{CodeMeterApi.CmGetLastErrorCode2()}'.", "GetHandleFirmItem");
			}

			return handle;
		}

		/// <summary>
		/// Gets a handle to CmDongle container's firm item.
		/// </summary>
		/// <returns>A valid handle to a CmContainer; otherwise 'null' if this container does not have corresponding item.</returns>
		private HCMSysEntry GetHandleFirmItem()
		{
			// Uses this container's FirmCode, which depends on the serial prefix.
			return GetHandleFirmItem(this.WrappedItem.BoxMask, this.WrappedItem.SerialNumber, this.FirmCode, this.Location, this.ServerName);
		}

		/// <summary>
		/// Gets a handle to CmDongle container's Pre UFC firm item.
		/// </summary>
		/// <param name="firmCode">The FirmCode.</param>
		/// <returns>A valid handle to a CmContainer; otherwise 'null' if this container does not have corresponding item.</returns>
		private HCMSysEntry GetHandleFirmItem(uint firmCode)
		{
			// Same box mask, serial, location and server as the container, but with an explicit
			// firm code.
			return GetHandleFirmItem(this.WrappedItem.BoxMask, this.WrappedItem.SerialNumber, firmCode, this.Location, this.ServerName);
		}

		/// <summary>
		/// Gets a handle to CodeMeter subsystem (Global, Local).
		/// </summary>
		/// <returns>A valid handle to the specified CmContainer; otherwise 'null'.</returns>
		private static HCMSysEntry GetHandleSubsystem()
		{
			CmAccess2 access = new CmAccess2();

			// we need to set this control flag to resume authentication if no passphrase is set
			access.Ctrl |= CmAccess.Option.UseGlobalConfig;

			// always log in the identified count output mode
			access.Ctrl |= CmAccess.Option.LogCtrlPreAddCountIsActivationLicenseId;

			// No box mask, serial or firm code is set, so the handle is not tied to a container.
			// CreateCmActContainer executes the container creation update on it.
			access.Ctrl |= CmAccess.Option.UseFirmCodeAccessOnly;

			HCMSysEntry handle = CodeMeterApi.CmAccess2(CmAccessOption.Local, access);

			if (handle == null)
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetHandleSubsystem: Could not get a valid handle. Method will return null. The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
			}

			return handle;
		}

		/// <summary>
		/// Gets a handle to CodeMeter subsystem (Global, Local).
		/// </summary>
		/// <param name="serverName">Name of the license server.</param>
		/// <returns>A valid handle to the specified CmContainer; otherwise 'null'.</returns>
		private static HCMSysEntry GetHandleSubsystem(string serverName)
		{
			CmAccess2 access = new CmAccess2();

			// we need to set this control flag to resume authentication if no passphrase is set
			access.Ctrl |= CmAccess.Option.UseGlobalConfig;

			// always log in the identified count output mode
			access.Ctrl |= CmAccess.Option.LogCtrlPreAddCountIsActivationLicenseId;

			access.Ctrl |= CmAccess.Option.UseFirmCodeAccessOnly;

			// Same as the local variant, except that the server name is set and the Lan option is
			// used.
			access.Servername = serverName;

			HCMSysEntry handle = CodeMeterApi.CmAccess2(CmAccessOption.Lan, access);

			if (handle == null)
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetHandleSubsystem: Could not get a valid handle. Method will return null. The last error of the CodeMeter API: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
			}

			return handle;
		}

		/// <summary>
		/// Gets the local containers.
		/// </summary>
		/// <param name="option">Filter dongles and/or software containers.</param>
		/// <returns>List of local containers.</returns>
		private static List<CmContainerInfo> GetLocalContainers(CmGetBoxesOption option)
		{
			var result = new List<CmContainerInfo>();

			try
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLocalContainers: Start.");
				SessionManagerLogging.WriteInfoLogEntry("Specified parameter: 'option'=" + option.ToString());

				// Only Act and Dongle are accepted. Any other option returns an empty list without
				// contacting CodeMeter.
				if (option != CmGetBoxesOption.Act && option != CmGetBoxesOption.Dongle)
				{
					return result;
				}

				// get containers from CodeMeter server (local machine)  
				CmAccess2 access = new CmAccess2
				{
					Ctrl = CmAccess.Option.UseFirmCodeAccessOnly | CmAccess.Option.UseGlobalConfig
				};

				CmAccessOption option2 = CmAccessOption.Local;

				// The container type is derived from the option, so every returned entry has the
				// same type.
				CmContainerType type = option == CmGetBoxesOption.Dongle ? CmContainerType.Box : CmContainerType.Act;

				var accessHandle = CodeMeterApi.CmAccess2(option2, access);

				if (accessHandle != null)
				{
					foreach (var item in CodeMeterApi.CmGetBoxes(accessHandle, option))
					{
						result.Add(new CmContainerInfo(item, type, CmContainerLocation.Local, string.Empty));
					}

					CodeMeterApi.CmRelease(accessHandle);
				}
				else
				{
					SessionManagerLogging.WriteErrorLogEntry("Could not get any valid HCMSysEntry handle for local access. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
				}

				SessionManagerLogging.WriteInfoLogEntry("Found CmContainers: " + result.GetCommaSeperatedSerialNumbers());
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLocalContainers: End.");
				return result;
			}
			catch (System.Exception ex)
			{
				// Containers collected before the exception are still returned.
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.GetLocalContainers. Method will return the list of containers as it currently is.", ex);
				return result;
			}
		}

		/// <summary>
		/// Gets the local containers.
		/// </summary>
		/// <param name="option">Filter dongles and/or software containers.</param>
		/// <param name="filter">If not null or empty, only server names containing this string will be considered.</param>
		/// <returns>
		/// List of local containers.
		/// </returns>
		private static List<CmContainerInfo> GetLanContainers(CmGetBoxesOption option, string filter = null)
		{
			var result = new List<CmContainerInfo>();

			try
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLanContainers: Start.");
				SessionManagerLogging.WriteInfoLogEntry("Specified parameter: 'option'=" + option.ToString());

				// get local containers because they will be overwritten by remote containers anyway if they match in serial numbers
				var localContainers = CmContainer.GetLocalContainers(option);

				if (option != CmGetBoxesOption.Act && option != CmGetBoxesOption.Dongle)
				{
					return result;
				}

				// get network containers from available advertising log servers. We cannot open a software container on a LAN environment. 
				var access = new CmAccess2
				{
					Ctrl = CmAccess.Option.UseFirmCodeAccessOnly | CmAccess.Option.UseGlobalConfig
				};

				CmAccessOption option2 = CmAccessOption.Lan;
				CmContainerType type = option == CmGetBoxesOption.Dongle ? CmContainerType.Box : CmContainerType.Act;

				var advertisedServeraddresses = CmServer.GetServerAddresses();
				SessionManagerLogging.WriteInfoLogEntry("Received the following servers: " + advertisedServeraddresses.GetCommaSeparatedStrings());
				// Every advertised server is queried in turn. A server whose handle cannot be
				// opened is skipped without a log entry.
				foreach (string serverAdress in advertisedServeraddresses)
				{
					// The filter is a case sensitive substring match on the server address; a null
					// or empty filter accepts every server.
					if (string.IsNullOrEmpty(filter) || serverAdress.Contains(filter))
					{
						// The same access object is reused for every server, and only its server
						// name changes.
						access.Servername = serverAdress;
						var accessHandle = CodeMeterApi.CmAccess2(option2, access);

						if (accessHandle != null)
						{
							foreach (var item in CodeMeterApi.CmGetBoxes(accessHandle, option))
							{
								var newItem = new CmContainerInfo(item, type, CmContainerLocation.LAN, serverAdress);

								// LAN containers shall be overwritten by local containers
								if (!result.Contains(newItem) && !localContainers.IsContained(newItem))
								{
									result.Add(newItem);
								}
							}

							CodeMeterApi.CmRelease(accessHandle);
						}
					}
				}

				SessionManagerLogging.WriteInfoLogEntry("Found CmContainers: " + result.GetCommaSeperatedSerialNumbers());
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLanContainers: End.");
				return result;
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.GetContainers. Method will return the list of containers as it currently is.", ex);
				return result;
			}
		}

		/// <summary>
		/// Notify a property change.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Gets the license entry.
		/// </summary>
		/// <param name="productCode">The product code.</param>
		/// <param name="usePreUfcFirmItem">Indicates whether we want to get the pre Ufc item. Default is false.</param>
		/// <returns>The wanted license entry.</returns>
		private CmLicenseEntry GetLicenseEntry(uint productCode, bool usePreUfcFirmItem = false)
		{
			// Returns the first entry with the given product code. It returns null when the firm
			// item cannot be opened, when no entry matches, or when an exception occurs.
			CmLicenseEntry licenseEntry = null;

			try
			{
				// The pair of firm item references depends only on the value of
				// Constants.FirmCode, not on this container's serial.
				bool isTornetecFirmItem = Constants.FirmCode == 6000107u;

				uint firmItemRef = isTornetecFirmItem ? 6000107u : 6000010u;

				if (usePreUfcFirmItem)
				{
					// The pre UFC lookup switches to the second reference of the same pair.
					firmItemRef = isTornetecFirmItem ? 102372u : 10u;
				}

				var handleFirmItem = this.GetHandleFirmItem(firmItemRef);

				if (handleFirmItem != null)
				{
					CmGetBoxContentsOption option = CmGetBoxContentsOption.Firmitem;
					// Contents are filtered by the chosen firm item reference. Entries are wrapped
					// even when no product item info matches them.
					var contents = CodeMeterApi.CmGetBoxContents2(handleFirmItem, option, firmItemRef, this.wrappedItem.WrappedItem);
					var list = new List<CmBoxEntry2>();
					list.AddRange(contents);

					var pis = (CmPiEntryBase[])CodeMeterApi.CmGetInfo(handleFirmItem, CmGetInfoOption.ProductItemInfoExtended);

					foreach (var entry in list)
					{
						CmLicenseEntry tempLicenseEntry = new CmLicenseEntry(this, entry, pis.FirstOrDefault(item => item.ProductItemRef == entry.ProductItemRef));

						if (tempLicenseEntry.ProductCode == productCode)
						{
							licenseEntry = tempLicenseEntry;
							break;
						}
					}

					CodeMeterApi.CmRelease(handleFirmItem);
				}
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "GetLicenseEntry");
			}

			return licenseEntry;
		}

		/// <summary>
		/// Determines whether the specified activation code ActId requires available ID_TORNETEC product item (PIMs). torneTec lease containers will not need ID_TORNETEC PIM.
		/// </summary>
		/// <param name="actId">The activation code ActId.</param>
		/// <returns>
		/// True indicating that the ActID requires ID_TORNETEC PIMs; otherwise, false.
		/// </returns>
		/// <remarks>For future reference: torneTec lease containers will neither require ID_TORNETEC PIMs.</remarks>
		private static bool RequiresIdTornetec(string actId)
		{
			// Only the borrow container ActId "2201" skips the ID_TORNETEC activation. Every other
			// value, including unknown ones, requires it.
			if (actId == "2201")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets an information CmBorrowedLicenseInfo about a borrow entry from the borrow target container.
		/// </summary>
		/// <param name="sourceLicense">The a source license which is borrowed by this container.</param>
		/// <returns>A CmBorrowedLicenseInfo item with information about a borrow license entry from the borrow target container.</returns>
		private CmBorrowedLicenseInfo GetBorrowInfo(CmLicenseEntry sourceLicense)
		{
			// Returns null when a handle cannot be opened, when no matching history item exists,
			// or when an exception is thrown.
			CmBorrowedLicenseInfo result = null;

			try
			{
				var handleSource = sourceLicense.GetHandleLicense(false);

				// If we access the torneTec firm code, there will be binary data returned which we have to deserialize. Otherwise there will be an 'NOT_SUPPORTED_FIRM_CODE'-Error.
				// In that case we instead extract the appropriate CmLtHistory item from the FirmItemTorneTec instead.
				var handleSourceFirmItemTornetec = this.GetHandleFirmItem();

				// Both the source license handle and this container's firm item handle must open;
				// otherwise the method returns null.
				if (handleSource != null && handleSourceFirmItemTornetec != null)
				{
					// access source binary history data from the original FirmItemTorneTec. We will be able to identify the after BorrowExpirationDate.
					var optionSource = CmGetBoxContentsOption.Firmitem;
					var contentsSource = CodeMeterApi.CmGetBoxContents2(handleSourceFirmItemTornetec, optionSource, this.FirmCode, this.wrappedItem.WrappedItem);
					var sourceHistory = (CmLtHistory[])CodeMeterApi.CmGetInfo(handleSource, CmGetInfoOption.LicenseTransferInfo2);

					// Without any history item or any firm item content there is nothing to match,
					// and the method returns null.
					if (sourceHistory != null && sourceHistory.Length > 0 && contentsSource.Length > 0)
					{
						// We work with the information of History items of the torneTec FirmItem. It has the same SequenceId (torneTec 'TransferID') as the binary history items of 
						// the source container. For dmeo9 Wibu dongles we will get the execution_from time from the history record of the (TORNETEC firmitem) but we will not
						// get a corresponding record with binary data.
						// The binary data records are only stored in the source container, but because of these devices producing the 'NOT_SUPPORTED_FIRM_CODE' error when
						// trying to access it with firmcode 6000010, we get the information of the accordant torneTec filmitem instead.
						for (int i = sourceHistory.Length - 1; result == null && i >= 0; i--)
						{
							// The loop walks the history from the last item backwards. It stops at
							// the first item for this container whose TransferId also appears in
							// the firm item contents. The break only leaves the inner loop; result
							// != null ends the outer one.
							CmLtHistory historyItem = sourceHistory[i];

							// Only history items whose BoxMask-Serial equals this container's
							// serial are considered, so records of other borrow targets are
							// skipped.
							if (ExtensionMethods.ToSerialNumber(historyItem.BoxMask, historyItem.SerialNumber) == this.SerialNumber)
							{
								foreach (var entry in contentsSource)
								{
									// TransferIds are compared through their hex string form, not
									// by reference.
									if (entry.TransferId.ToHexString() == historyItem.TransferId.ToHexString())
									{
										result = new CmBorrowedLicenseInfo(historyItem);
										break;
									}
								}
							}
						}
					}

					CodeMeterApi.CmRelease(handleSource);
					CodeMeterApi.CmRelease(handleSourceFirmItemTornetec);
				}
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "GetBorrowInfo");
			}

			return result;
		}
		#endregion

		#region Static methods
		/// <summary>
		/// Gets the container type name corresponding to the activation code ActId of that container.
		/// </summary>
		/// <param name="actId">The activation code ActId.</param>
		/// <returns>A textual info about the container type name.</returns>
		internal static string GetContainerTypeName(string actId)
		{
			// Unknown ActIds, including the initial "n/a", map to "Unknown CmContainer Type".
			// Description returns an empty string for the same values.
			switch (actId)
			{
				case "1000":
					return "CmDongle";

				case "2100":
					return "torneTec Activation Container";

				case "2201":
					return "torneTec Borrow Container";

				case "2101":
					return "torneTec Archive Container";

				case "2200":
					return "torneTec Crypt Container";

				default: // Custom container
					return "Unknown CmContainer Type";
			}
		}

		/// <summary>
		/// Determines whether the specified activation code ActId's type is CmDongle.
		/// </summary>
		/// <param name="actId">The activation code ActId.</param>
		/// <returns>True, if the specified activation code ActId is CmDongle; otherwise false.</returns>
		internal static bool ContainerTypeIsDongle(string actId)
		{
			return actId == "1000";
		}

		/// <summary>
		/// Gets all local containers which will provide an ability to be locked to ID_TORNETEC activation license (CmDongles only).
		/// </summary>
		/// <returns>A list of all local containers which will provide an ability to be locked to ID_TORNETEC activation license (CmDongles only).</returns>
		internal static List<CmContainerInfo> GetLocalDongles()
		{
			SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLocalDongles called.");
			return CmContainer.GetLocalContainers(CmGetBoxesOption.Dongle);
		}

		/// <summary>
		/// Gets all Ufc container which local containers which do provide an ability to be activated with an ID_TORNETEC activation license (CmActs only).
		/// </summary>
		/// <returns>List of all Ufc container which local containers which do provide an ability to be activated with an ID_TORNETEC activation license (CmActs only).</returns>
		internal static List<CmContainerInfo> GetLocalActContainers()
		{
			SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLocalActContainers called.");
			return CmContainer.GetLocalContainers(CmGetBoxesOption.Act);
		}
		
		/// <summary>
		/// Gets the LAN dongles.
		/// </summary>
		/// <param name="filter">If not null or empty, only containers from server names containing this string will be returned.</param>
		/// <returns>List of all LAN containers which will provide an ability to be locked to ID_TORNETEC activation license .</returns>
		internal static List<CmContainerInfo> GetLanDongles(string filter = null)
		{
			SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLanDongles called.");
			return CmContainer.GetLanContainers(CmGetBoxesOption.Dongle, filter);
		}

		/// <summary>
		/// Gets the LAN Ufc container which local containers which do provide an ability to be activated with an ID_TORNETEC activation license (CmActs only).
		/// </summary>
		/// <param name="filter">If not null or empty, only containers from server names containing this string will be returned.</param>
		/// <returns></returns>
		internal static List<CmContainerInfo> GetLanActContainers(string filter = null)
		{
			SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetLanActContainers called.");
			return CmContainer.GetLanContainers(CmGetBoxesOption.Act, filter);
		}

		/// <summary>
		/// Gets the license entries of relevant containers (Ufc-based container and belonging dongles/licenses).
		/// </summary>
		/// <param name="containers">The list of containers where filtered license entries of the containers have to be retrieved.</param>
		/// <returns>The list of all license items corresponding to supported containers in the list with cmAccessable="true".</returns>
		internal static List<CmLicenseEntry> GetLicenseEntries(List<CmContainer> containers)
		{
			var items = new List<CmLicenseEntry>();

			try
			{
				foreach (var item in containers)
				{
					// Only torneTec containers contribute, and only their accessible entries.
					// Black listed containers drop out through IsTornetecContainer.
					if (item.IsTornetecContainer)
					{
						foreach (CmLicenseEntry licenseEntry in item.LicenseEntriesAccessibleOnly)
						{
							items.Add(licenseEntry);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				// On an exception the entries collected so far are returned.
				SessionManagerLogging.WriteExceptionLogEntry(typeof(CmContainer), true, ex, "GetLicenseEntries");
			}

			return items;
		}

		/// <summary>
		/// Gets the remote context buffer over all pre UFC items.
		/// </summary>
		/// <param name="remoteContext">As out parameter provides the remote context buffer.</param>
		/// <returns>The call result.</returns>
		internal CallResult GetRemoteContextBufferOverAllPreUfcItems(out string remoteContext)
		{
			// remoteContext stays empty on every path that does not succeed, and also when no pre
			// UFC firm item exists.
			remoteContext = string.Empty;

			try
			{
				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start. (CmContainer '" + this.SerialNumber + "'", "GetRemoteContextBufferOverAllPreUfcItems");

				// Only local containers are supported. LAN containers return ClientError without
				// contacting CodeMeter.
				if (this.Location != CmContainerLocation.Local)
				{
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), "This method only supports local CmContainer. Method will return 'CallResultType.ClientError'.", "GetRemoteContextBufferOverAllPreUfcItems");
					return new CallResult(CallResultType.ClientError);
				}

				var refCodes = new List<uint>();
				var preUFCRefCodes = Constants.PreUfcFirmCodes;

				foreach (var preUFCRefCode in preUFCRefCodes)
				{
					// Each pre UFC firm code is probed by opening its firm item. Only codes that
					// open are included, and each probe handle is released right away.
					var handleFirmItem = this.GetHandleFirmItem(preUFCRefCode);
					if (handleFirmItem != null)
					{
						SessionManagerLogging.WriteInfoLogEntry(this.GetType(), $"FirmItem '{preUFCRefCode}' will be included in the context.", "GetRemoteContextBufferOverAllPreUfcItems");
						refCodes.Add(preUFCRefCode);
						CodeMeterApi.CmRelease(handleFirmItem);
					}
				}

				if (refCodes.Count == 0)
				{
					SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "CmContainer '" + this.SerialNumber + "' has no supported pre UFC FirmItem. Returned remoteContext will be an empty string. Method will return 'JsonReturnType.Ok'.", "GetRemoteContextBufferOverAllPreUfcItems");
					// A container without any supported firm item is not an error: the result is
					// Ok with an empty context.
					return new CallResult(CallResultType.Ok);
				}

				var handle = this.GetHandleContainer();

				if (handle != null)
				{
					// The context is requested on the container handle for all collected firm
					// codes at once.
					bool result = CodeMeterApi.CmGetRemoteContextBuffer(handle, CmGetContextFileOption.Default, refCodes.ToArray(), out remoteContext);
					CodeMeterApi.CmRelease(handle);

					if (!result)
					{
						SessionManagerLogging.WriteErrorLogEntry(this.GetType(), "The method call Api.CmGetRemoteContextBuffer returned an error. Method will return 'JsonReturnType.CodeMeterError' The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.", "GetRemoteContextBufferOverAllPreUfcItems");
						return new CallResult(CallResultType.CodeMeterError, "Failed to generate a remote context buffer for the Code Meter container '" + this.SerialNumber + "'.");
					}

					SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End. (CmContainer '" + this.SerialNumber + "'", "GetRemoteContextBufferOverAllPreUfcItems");
					return new CallResult(CallResultType.Ok);
				}

				SessionManagerLogging.WriteErrorLogEntry(this.GetType(), "Failed to get a valid handle for the Code Meter container. Method will return 'JsonReturnType.CodeMeterError'. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.", "GetRemoteContextBufferOverAllPreUfcItems");
				return new CallResult(CallResultType.CodeMeterError, "Failed to generate a remote context buffer for the Code Meter container '" + this.SerialNumber + "'.");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "GetRemoteContextBufferOverAllPreUfcItems");
				return new CallResult(CallResultType.ClientError, "Failed to generate a remote context buffer for the Code Meter container '" + this.SerialNumber + "'.", ex);
			}
		}

		/// <summary>
		/// Gets a remote CodeMeter container context buffer of a Ufc container which identifies its state.
		/// </summary>
		/// <param name="remoteContext">As out parameter provides the remote context buffer of the container.</param>
		/// <returns>The call result.</returns>
		internal CallResult GetRemoteContextBuffer(out string remoteContext)
		{
			// Uses this container's FirmCode, so dongles with box mask 2 get a context for
			// PreUfcFirmCode.
			return this.GetRemoteContextBuffer(this.FirmCode, out remoteContext);
		}

		/// <summary>
		/// Gets a remote CodeMeter container context buffer of a contrainer which identifies its state.
		/// </summary>
		/// <param name="firmCode">The FirmCode.</param>
		/// <param name="remoteContext">As out parameter provides the remote context buffer of the container.</param>
		/// <returns>The call result.</returns>
		internal CallResult GetRemoteContextBuffer(uint firmCode, out string remoteContext)
		{
			remoteContext = string.Empty;

			try
			{
				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start. (CmContainer '" + this.SerialNumber + "'", "GetRemoteContextBuffer");

				// For Wibu dongles and local area networks, we have to query also pre UFC ids 
				var handle = this.GetHandleFirmItem(firmCode);

				if (handle == null)
				{
					SessionManagerLogging.WriteInfoLogEntry("Could not get a firm item valid handle. So we try to get a container handle.");
					// Falls back to the container handle when the firm item does not exist, so a
					// context for the requested firm code can still be produced.
					handle = this.GetHandleContainer();
				}

				if (handle != null)
				{
					// Exactly one firm code is passed, whichever handle was opened.
					bool result = CodeMeterApi.CmGetRemoteContextBuffer(handle, CmGetContextFileOption.Default, new uint[] { firmCode }, out remoteContext);
					CodeMeterApi.CmRelease(handle);

					if (!result)
					{
						SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetRemoteContextBuffer: The method call Api.CmGetRemoteContextBuffer returned an error. Method will return 'JsonReturnType.CodeMeterError'.");
						return new CallResult(CallResultType.CodeMeterError, "Failed to generate a remote context buffer for the Code Meter container '" + this.SerialNumber + "'.");
					}

					SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End. (CmContainer '" + this.SerialNumber + "'", "GetRemoteContextBuffer");
					return new CallResult(CallResultType.Ok);
				}

				SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.GetRemoteContextBuffer: Failed to get a valid handle for the Code Meter container. Method will return 'JsonReturnType.CodeMeterError'. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
				return new CallResult(CallResultType.CodeMeterError, "Failed to generate a remote context buffer for the Code Meter container '" + this.SerialNumber + "'.");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.GetRemoteContextBuffer. Method will return 'JsonReturnType.ClientError'.", ex);
				return new CallResult(CallResultType.ClientError, "Failed to generate a remote context buffer for the Code Meter container '" + this.SerialNumber + "'.", ex);
			}
		}

		/// <summary>
		/// Sets a remote update buffer.
		/// </summary>
		/// <param name="remoteUpdate">The remote update buffer for this container.</param>
		/// <returns>The call result.</returns>
		internal CallResult SetRemoteUpdateBuffer(string remoteUpdate)
		{
			try
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetRemoteUpdateBuffer: Start.");
				// The firm item handle is preferred; the container handle is used only when the
				// firm item is missing.
				var handle = this.GetHandleFirmItem();

				if (handle == null)
				{
					SessionManagerLogging.WriteInfoLogEntry("Could not get a valid firm item handle. So we try to get a container handle.");
					handle = this.GetHandleContainer();
				}

				if (handle != null)
				{
					// The update is executed with AddCount, and the handle is released before the
					// result is evaluated.
					bool result = CodeMeterApi.CmExecuteRemoteUpdate(handle, CmExecuteRemoteUpdateOption.AddCount, remoteUpdate, null, out CmFas[] executionResults);
					CodeMeterApi.CmRelease(handle);

					// Sometimes new containers (in pre UFC systems) do get a new serial number after being updated ('execution_results'). 
					// In that cases, we have to update this container class instance using its new serial too.
					// We assume that a returned execution result of length 0 means serial number not changed. Serials of history entries returned by this operation is ignored at this point.
					if (executionResults.Length == 1 && this.wrappedItem.SerialNumber != executionResults[0].Serial)
					{
						string serial = executionResults[0].Mask.ToString() + "-" + executionResults[0].Serial.ToString();
						SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetRemoteUpdateBuffer: The serial number has changed. The new serial is '" + serial + "'. This class instance will now be updated corresponding to this new serial.");
						// The new serial makes Refresh look up the container under its new number.
						// A plain Refresh would search for the old serial, find nothing and keep
						// the former data.
						this.Refresh(executionResults[0].Serial);
					}
					else
					{
						this.Refresh();
					}

					// The result is checked only after the refresh above. This instance is
					// reloaded from the container even when CodeMeter reported the update as
					// failed.
					if (!result)
					{
						SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetRemoteUpdateBuffer: The method call Api.CmExecuteRemoteUpdateOption returned an error. Method will return 'JsonReturnType.CodeMeterError'.");
						return new CallResult(CallResultType.CodeMeterError, "Failed to update the Code Meter container '" + this.SerialNumber + "'.");
					}

					SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetRemoteUpdateBuffer: End.");
					return new CallResult(CallResultType.Ok);
				}

				SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetRemoteUpdateBuffer: Failed to get a valid handle for the Code Meter container. Method will return 'JsonReturnType.CodeMeterError'. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
				return new CallResult(CallResultType.CodeMeterError, "Failed to update the Code Meter container '" + this.SerialNumber + "'.");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.SetRemoteUpdateBuffer. Method will return 'JsonReturnType.ClientError'.", ex);
				return new CallResult(CallResultType.ClientError, "Failed to update the Code Meter container '" + this.SerialNumber + "'.", ex);
			}
		}

		/// <summary>
		/// Sets a new name for the container using a CmProgram operation.
		/// </summary>
		/// <param name="newName">The new name.</param>
		/// <returns>The call result.</returns>
		internal CallResult SetName(string newName)
		{
			try
			{
				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetName: Start.");
				SessionManagerLogging.WriteInfoLogEntry("Specified parameter: newName='" + newName + "'.");
				SessionManagerLogging.WriteInfoLogEntry("Serial number of the container: '" + this.SerialNumber + "'.");

				var handle = this.GetHandleContainer();

				if (handle == null)
				{
					SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetName: Could not get a valid HCMSysEntry handle. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
					return new CallResult(CallResultType.ClientError, "An error occurred while trying to set the name of the container. The name will remain unchanged.");
				}

				// The name is changed on the first internal entry reported for the container. A
				// null or empty list aborts and leaves the name unchanged.
				var entryInfo = (CmInternalEntryInfo[])CodeMeterApi.CmGetInfo(handle, CmGetInfoOption.CmInternalEntryInfo);

				if (entryInfo == null || entryInfo.Length < 1)
				{
					SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetName: Could not get a valid CmInternalEntryInfo array. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
					return new CallResult(CallResultType.ClientError, "An error occurred while trying to set the name of the container. The name will remain unchanged.");
				}

				CmProgramUpdateFirmItem updatePiLevel = new CmProgramUpdateFirmItem
				{
					FirmItemReference = entryInfo[0].FirmItemReference,
					Ctrl = CmProgramUpdateFirmItem.Option.Text,
					Text = newName
				};

				// The create item copies type and update counter from that entry; FirmCode stays
				// 0.
				CmCreateItem firmItem = new CmCreateItem
				{
					FirmItemType = entryInfo[0].FirmItemType,
					FirmUpdateCounter = entryInfo[0].FirmUpdateCounter,
					FirmCode = 0,
				};

				byte[] sequence = CodeMeterApi.CmCreateSequence(handle, GlobalProgrammingOption.Local, ref firmItem, updatePiLevel);

				if (CodeMeterApi.CmProgram(handle, GlobalProgrammingOption.Local, sequence))
				{
					SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetName: Successfully applied the programming sequence to modify the name of the container.");
					// The refresh reloads the name from the container, so Name shows the new value
					// only after a successful program call.
					this.Refresh();
				}
				else
				{
					SessionManagerLogging.WriteErrorLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetName: An error occurred while trying to apply the programming sequence to modify the name of the container. The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.");
					return new CallResult(CallResultType.ClientError, "An error occurred while trying to set the name of the container.");
				}

				CodeMeterApi.CmRelease(handle);

				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.SetName: End.");
				return new CallResult(CallResultType.Ok);
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.SetName. Method will return 'JsonReturnType.ClientError'.", ex);
				return new CallResult(CallResultType.ClientError, "Failed to modify the name of the container '" + this.SerialNumber + "'.", ex);
			}
		}

		/// <summary>
		/// Finds the relevant tickets.
		/// </summary>
		/// <param name="tickets">As out parameter provides a list of the relevant tickets found.</param>
		/// <param name="context">As out parameter provides the WibuRaC context file of the container.</param>
		/// <returns>The call result.</returns>
		internal CallResult FindRelevantTickets(out List<CmTicket> tickets, out string context)
		{
			tickets = new List<CmTicket>();
			context = string.Empty;

			try
			{
				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start.", "FindRelevantTickets");

				// A container that is not a torneTec container, including a black listed one,
				// returns Ok with no tickets and an empty context.
				if (this.IsTornetecContainer)
				{
					// get context buffer
					var result = this.GetRemoteContextBuffer(out context);

					if (result.Type != CallResultType.Ok)
					{
						SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get a remote context buffer of the container '" + this.SerialNumber + "'.");
						return result;
					}

					// get the tickets for that context buffer
					result = FindRelevantTickets(context, out tickets, out string _);

					if (result.Type != CallResultType.Ok)
					{
						SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get the relevant tickets for the WibuCmRaC file.");
						return result;
					}
				}

				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End.", "FindRelevantTickets");
				return new CallResult(CallResultType.Ok);
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.FindRelevantTickets. Method will return 'JsonReturnType.ClientError'.", ex);
				return new CallResult(CallResultType.ClientError, "Failed to get the relevant tickets for the Code Meter container '" + this.SerialNumber + "'.", ex);
			}
		}

		/// <summary>
		/// Finds the relevant tickets.
		/// </summary>
		/// <param name="tickets">As out parameter provides a list of the relevant tickets found.</param>
		/// <returns>The call result.</returns>
		internal CallResult FindRelevantTickets(out List<CmTicket> tickets)
		{
			string context;
			return this.FindRelevantTickets(out tickets, out context);
		}

		/// <summary>
		/// Finds the relevant tickets based on a RAC file content.
		/// </summary>
		/// <param name="contextFileContent">The context file content.</param>
		/// <param name="tickets">As out parameter provides a list of the relevant tickets found.</param>
		/// <param name="serial">The serial number of the container specified in the RAC file.</param>
		/// <returns>The call result.</returns>
		internal static CallResult FindRelevantTickets(string contextFileContent, out List<CmTicket> tickets, out string serial)
		{
			tickets = new List<CmTicket>();
			serial = string.Empty;

			try
			{
				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "Start.", "FindRelevantTickets");

				// search tickets applicable for the container
				JsonCall call = new JsonCall();
				CallResult result = call.GetRelevantTickets(contextFileContent, out JsonGetTicketsByContext jsonContext);

				if (result.Type != CallResultType.Ok)
				{
					SessionManagerLogging.WriteErrorLogEntry("An error occurred while trying to get the relevant tickets for the specified WibuCmRaC file.");
					return result;
				}
				else
				{
					// Get the serial, otherwise we are not able to show it in case there are no tickets retrieved
					serial = jsonContext.Result.SerialNo;

					// get info of found tickets
					result = call.GetTicketInformation(jsonContext.Result.TicketNos, out JsonGetTicketsInformation jsonTicketsinformation);

					// When ticket information cannot be fetched, the method still returns Ok with
					// the serial set and an empty ticket list.
					if (result.Type == CallResultType.Ok)
					{
						try
						{
							foreach (JsonGetTicketInformation jsonTicket in jsonTicketsinformation.Result)
							{
								// Tickets with a non-zero return code are logged and left out; the
								// others are still added.
								if (jsonTicket.ReturnMessage.ReturnCode == 0)
								{
									tickets.Add(new CmTicket(jsonTicket));
								}
								else
								{
									SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "An error occurred while trying to get ticket information. Received error: " + jsonTicket.ReturnMessage.GenerateMessageString(), "FindRelevantTickets");
								}
							}
						}
						catch (System.Exception ex)
						{
							// An exception while reading ticket information keeps the tickets
							// collected so far, and the method still returns Ok.
							SessionManagerLogging.WriteExceptionLogEntry(typeof(CmContainer), true, ex, "FindRelevantTickets");
						}
					}
				}

				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "End.", "FindRelevantTickets");
				return new CallResult(CallResultType.Ok);
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(typeof(CmContainer), true, ex, "FindRelevantTickets");
				return new CallResult(CallResultType.ClientError, "Failed to get the relevant tickets for the specified WibuCmRaC file.", ex);
			}
		}

		/// <summary>
		/// Gets the context information for the specified context file content.
		/// </summary>
		/// <param name="contextFileContent">The context file content.</param>
		/// <param name="firmCode">The firm code.</param>
		/// <param name="actId">The container activation code ActId matching the context.</param>
		/// <param name="serial">The container serial matching the context.</param>
		/// <returns>The call result.</returns>
		internal static CallResult GetContextInformation(string contextFileContent, out uint firmCode, out uint actId, out string serial)
		{
			// On failure the outputs keep 0 and the empty string, and the failing result is
			// returned.
			firmCode = 0;
			actId = 0;
			serial = string.Empty;

			try
			{
				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "Start.", "GetContextInformation");

				// search tickets applicable for the container
				JsonCall call = new JsonCall();
				CallResult result = call.GetContextInformation(contextFileContent, out JsonGetContextInformation jsonContext);

				if (result.Type == CallResultType.Ok)
				{
					serial = jsonContext.Result.Serial;
					firmCode = jsonContext.Result.FirmCode;
					actId = jsonContext.Result.CmActId;

					SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), $"The context is based on a CmContainer with the following data: Serial='{serial}', FirmCode='{firmCode}', CmActId='{actId}'", "GetContextInformation");
				}
				else
				{
					SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "Could not determine any information for the specified context file.", "GetContextInformation");
				}

				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "End.", "GetContextInformation");
				return result;
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(typeof(CmContainer), true, ex, "GetContextInformation");
				return new CallResult(CallResultType.ClientError, "Could not determine any information for the specified context file.", ex);
			}
		}


		/// <summary>
		/// Determines whether it is possible to create a new torneTec activation container of the specified activation code ActId.
		/// </summary>
		/// <param name="actId">The torneTec activation code ActId.</param>
		/// <returns>
		///   <c>true</c> if the CmContainer can be created by this application; otherwise, <c>false</c>.
		/// </returns>
		internal static bool IsCreatableCmActContainer(string actId)
		{
			// Only the activation container "2100" and the borrow container "2201" can be created.
			// CreateCmActContainer chooses its data only after this check.
			if (actId == "2100" || actId == "2201")
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the specifies box mask is a supported one for CmActs.
		/// </summary>
		/// <param name="boxMask">The box mask part of the CmContainer's serial number.</param>
		/// <returns>True indicating that it is alowed to create CmAct entity on the variable containing the specified boxMask part of the CmContainers's serial number; otherwise false.</returns>
		internal static bool IsSupportedBoxMask(ushort boxMask)
		{
			// For example, box mask 3 and above are accepted, and 2 is rejected.
			return 3 <= boxMask;  // CmStickMini is, respectively was the oldest one supporting CmAct
		}

		/// <summary>
		/// Creates a new CmAct container with the specified activation code ActId.
		/// </summary>
		/// <param name="actId">The activation code ActId.</param>
		/// <param name="server">The server where the CmAct container shall be created or null for local containers.</param>
		/// <param name="preferWeakBindingMode">The indicator whether the container should support weak binding (virtual machines). Only works for activation containers.</param>
		/// <returns>A text containing the serial number BoxMask-SerialNumber of the newly created container if the container has been created; otherwise an empty string.</returns>
		internal static string CreateCmActContainer(string actId, string server = null, bool preferWeakBindingMode = false)
		{
			// Returns the BoxMask-Serial of the new container, or an empty string on any failure
			// or exception.
			var result = string.Empty;

			try
			{
				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "Start.", "CreateCmActContainer");
				SessionManagerLogging.WriteInfoLogEntry("Received parameters: 'actId'='" + actId + "', 'server'='" + server + "'.");
				if (CmContainer.IsCreatableCmActContainer(actId))
				{
					// get lif data
					byte[] fasData = null;
					switch (actId)
					{
						case "2100":

							// Any other FirmCodeSupport value leaves fasData null, so nothing is
							// created and the result stays empty.
							if (ApplicationSettings.FirmCodeSupport == FirmCodeSupport.TestUfc)
							{
								// Only ActId "2100" has a weak binding variant;
								// preferWeakBindingMode is ignored for "2201".
								if (preferWeakBindingMode)
								{
									fasData = Resources.torneTec_Activation_Container__HA__TestUfc;
								}
								else
								{
									fasData = Resources.torneTec_Activation_Container_TestUfc;
								}
							}
							else if (ApplicationSettings.FirmCodeSupport == FirmCodeSupport.TornetecUfc)
							{
								if (preferWeakBindingMode)
								{
									fasData = Resources.torneTec_Activation_Container__HA;
								}
								else
								{
									fasData = Resources.torneTec_Activation_Container;
								}
							}

							break;

						case "2201":

							if (ApplicationSettings.FirmCodeSupport == FirmCodeSupport.TestUfc)
							{
								fasData = Resources.torneTec_Borrow_Container_TestUfc;
							}
							else if (ApplicationSettings.FirmCodeSupport == FirmCodeSupport.TornetecUfc)
							{
								fasData = Resources.torneTec_Borrow_Container;
							}

							break;
					}

					if (fasData != null)
					{
						// create physical CmContainer
						var handle = string.IsNullOrEmpty(server) ? CmContainer.GetHandleSubsystem() : CmContainer.GetHandleSubsystem(server);

						if (handle != null)
						{
							if (!CodeMeterApi.CmExecuteRemoteUpdate(handle, CmExecuteRemoteUpdateOption.AddCount, fasData, null, out CmFas[] executionResults))
							{
								SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "The CodeMeter API returned this error: '" + CodeMeterApi.CmGetLastErrorCode2().ToString() + "'.", "CreateCmActContainer");
								return string.Empty;
							}
							else
							{
								// Exactly one execution result is expected, describing the created
								// container.
								if (executionResults.Length != 1)
								{
									SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "An error occurred while trying to create a new CmActLicense.", "CreateCmActContainer");
									return string.Empty;
								}

								CodeMeterApi.CmRelease(handle);

								var firmCode = executionResults[0].Mask;
								var serial = executionResults[0].Serial;
								// The string has the BoxMask-Serial form of SerialNumber, e.g.
								// Mask 130 and Serial 1234 give "130-1234". firmCode is passed as
								// the box mask below.
								result = firmCode.ToString() + "-" + serial.ToString();
								SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "Successfully created new CmContainer '" + result + "'.", "CreateCmActContainer");

								// newly created ActIds will need ID_DSPCE lockings to work properly, other kind of ActIds will not need this code signing item
								if (RequiresIdTornetec(actId))
								{
									// open firm item
									var location = string.IsNullOrEmpty(server) ? CmContainerLocation.Local : CmContainerLocation.LAN;
									// The value in firmCode is passed as the box mask, and
									// Constants.FirmCode as the firm code.
									var handleFirmItem = CmContainer.GetHandleFirmItem(firmCode, serial, Constants.FirmCode, location);

									if (handleFirmItem == null)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "Could not get a valid handle for the just created CmActLicense.", "CreateCmActContainer");
										return string.Empty;
									}

									// workaround to create a new CmContainerInfo for the just created till February 2020 (version 2.7.3) existing old box info structure
									var boxes = CodeMeterApi.CmGetBoxes(handleFirmItem, CmGetBoxesOption.Act);

									if (boxes == null)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "Could not get a CmBoxInfo for the just created CmActLicense.", "CreateCmActContainer");
										return string.Empty;
									}

									CmBoxInfo boxInfo = null;
									foreach (CmBoxInfo tempBoxInfo in boxes)
									{
										// The box info is matched on both serial and box mask,
										// because the returned list is not limited to the new
										// container.
										if (tempBoxInfo.SerialNumber == serial && tempBoxInfo.BoxMask == firmCode)
										{
											boxInfo = tempBoxInfo;
											break;
										}
									}

									if (boxInfo == null)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "Could not a find a BoxInfo item for the just created CmContainer '" + result + "'.", "CreateCmActContainer");
										return string.Empty;
									}

									// create a new container instance for the just created container in order to get a valid remote context buffer for that container
									var justCreatedContainer = new CmContainer(new CmContainerInfo(boxInfo, CmContainerType.Act, location, string.Empty));

									// get a remote context buffer for this container
									var callResult = justCreatedContainer.GetRemoteContextBuffer(out string context);

									// From here on the container already exists and result is set,
									// yet any failure still returns an empty string.
									if (callResult.Type != CallResultType.Ok)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "An error occurred while trying to create a context for CmContainer '" + justCreatedContainer.SerialNumber + "'.", "CreateCmActContainer");
										return string.Empty;
									}

									// get the ticket ID for ID_TORNETEC
									JsonCall call = new JsonCall();
									callResult = call.GetTicketForIdTornetec(context, out JsonGetTicketForIdTornetec jsonResult);

									// A missing ticket number aborts the same way.
									if (callResult.Type != CallResultType.Ok || jsonResult == null || jsonResult.Result == null)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "An error occurred while trying to get a ticket id to activate product code 3.", "CreateCmActContainer");
										return string.Empty;
									}

									// get the ticket to activate the torneTec product code 3
									callResult = call.GetTicketInformation(jsonResult.Result.TicketNo, out JsonGetTicketInformation jsonTicketInformation);

									if (callResult.Type != CallResultType.Ok || jsonTicketInformation == null || jsonTicketInformation.Result == null)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "An error occurred while trying to get ticket information for a ticket '" + jsonResult.Result.TicketNo + "'.", "CreateCmActContainer");
										return string.Empty;
									}

									// activate the ticket to receive the torneTec product code 3
									var ticket = new CmTicket(jsonTicketInformation);
									// The ticket activates the product code 3 item on the new
									// container; the serial is returned only if this succeeds.
									callResult = LicenseTransfer.ActivateLicenses(justCreatedContainer, new List<CmTicket> { ticket }, true);

									if (callResult.Type != CallResultType.Ok)
									{
										SessionManagerLogging.WriteErrorLogEntry(typeof(CmContainer), "An error occurred while trying to activate product code 3 on CmContainer '" + justCreatedContainer.SerialNumber + "'.", "CreateCmActContainer");
										return string.Empty;
									}
								}
							}
						}
					}
					else
					{
						SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.CreateCmActContainer: No lif data. No CmContainer will be created.");
					}
				}
				else
				{
					SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.CreateCmActContainer: It is not supported to create a CmContainer for the specified actId.");
				}

				SessionManagerLogging.WriteInfoLogEntry("Method tornetec.SessionManager.Licensing.CmContainer.CreateCmActContainer: End.");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(true, "An error occurred at method tornetec.SessionManager.Licensing.CmContainer.CreateCmActContainer.", ex);
			}

			return result;
		}

		/// <summary>
		/// Determines whether this container has a certain firm item.
		/// </summary>
		/// <param name="firmCode">The FirmCode.</param>
		/// <returns>True if the container has the relevant firm item; otherwise false.</returns>
		internal bool HasFirmItem(uint firmCode)
		{
			bool hasFirmItem = false;

			// get a handle of the torneTec pre UFC firm item
			var handleFirmItemTornetec = this.GetHandleFirmItem(firmCode);

			// The handle only serves as a probe and is released immediately.
			if (handleFirmItemTornetec != null)
			{
				hasFirmItem = true;
				CodeMeterApi.CmRelease(handleFirmItemTornetec);
			}

			return hasFirmItem;
		}

		/// <summary>
		/// Gets the name of the pre UFC container identified by the specified serial number.
		/// </summary>
		/// <returns>The container's name.</returns>
		internal string GetNamePreUfc()
		{
			var name = string.Empty;

			try
			{
				// The reference comes from the value of Constants.FirmCode, the same pair as the
				// pre UFC lookup in GetLicenseEntry. If the firm item cannot be opened, the name
				// stays empty.
				uint pdmFirmItemReferenceFirmCode = Constants.FirmCode == 6000107u ? 102372u : 10u;
				HCMSysEntry handleFirmItemPdmName = this.GetHandleFirmItem(pdmFirmItemReferenceFirmCode);
				if (handleFirmItemPdmName != null)
				{
					CmGetBoxContentsOption option = CmGetBoxContentsOption.Firmitem;
					var firmItemReferenceResult = CodeMeterApi.CmGetBoxContents2(handleFirmItemPdmName, option, 0, this.wrappedItem.WrappedItem);

					if (firmItemReferenceResult != null && firmItemReferenceResult.Length > 0)
					{
						name = firmItemReferenceResult[0].FirmItemText;
					}

					CodeMeterApi.CmRelease(handleFirmItemPdmName);
				}
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "GetNamePreUfc");
			}

			return name;
		}

		/// <summary>
		/// Performs a led flashing command on lcoal hardware devices.
		/// </summary>
		/// <returns>The task object of this asynchronous method.</returns>
		internal async Task FlashLeds()
		{
			try
			{
				// The sequence with its sleeps runs on a thread pool thread, so the caller is not
				// blocked for the roughly 1.8 s (3 × 2 × 300 ms) it takes.
				await Task.Run(() =>
				{
					// Total time (ms) between on and off
					const int interval = 300;

					var handle = this.GetHandleContainer();

					if (handle == null)
					{
						SessionManagerLogging.WriteErrorLogEntry(this.GetType(), $"Could not get a valid HCMSysEntry handle. The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. Method will do nothing.", "FlashLeds");
					}

					// Three blink cycles. Each one sets indicator flags 2, waits 300 ms, sets
					// flags 3 through the Indicator option, waits 300 ms, and finally sets flags
					// 0.
					for (int i = 0; i < 3; i++)
					{
						// Make sure, that the blinking is off
						var programControl = new CmProgramBoxControl
						{
							Ctrl = CmProgramBoxControl.Option.Default,
							IndicatorFlags = 2
						};

						if (!CodeMeterApi.CmProgram(handle, GlobalProgrammingOption.BoxControl, CodeMeter.Managing.Serializer.ToByteArray(programControl)))
						{
							// Programming errors are only logged, so one failed step does not stop
							// the sequence.
							SessionManagerLogging.WriteErrorLogEntry(this.GetType(), $"The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. The error will be ignored", "FlashLeds");
						}

						System.Threading.Thread.Sleep(interval);

						programControl.Ctrl = CmProgramBoxControl.Option.Indicator;
						programControl.IndicatorFlags = 3;

						if (!CodeMeterApi.CmProgram(handle, GlobalProgrammingOption.BoxControl, CodeMeter.Managing.Serializer.ToByteArray(programControl)))
						{
							SessionManagerLogging.WriteErrorLogEntry(this.GetType(), $"The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. The error will be ignored", "FlashLeds");
						}

						System.Threading.Thread.Sleep(interval);

						programControl.Ctrl = CmProgramBoxControl.Option.Default;
						programControl.IndicatorFlags = 0;
						if (!CodeMeterApi.CmProgram(handle, GlobalProgrammingOption.BoxControl, CodeMeter.Managing.Serializer.ToByteArray(programControl)))
						{
							SessionManagerLogging.WriteErrorLogEntry(this.GetType(), $"The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. The error will be ignored", "FlashLeds");
						}
					}

					CodeMeterApi.CmRelease(handle);
				});
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "FlashLeds");
			}
		}

		/// <summary>
		/// Borrows a license.
		/// </summary>
		/// <param name="license">The license to borrow.</param>
		/// <param name="borrowSeconds">The requested lease period.</param>
		/// <returns>The call result.</returns>
		/// <remarks>The package format has changed between 2.7.4 and 2.7.5. The remote package is packed to a compressed 'zip' archive now.</remarks>
		internal CallResult BorrowLicense(CmLicenseEntry license, uint borrowSeconds)
		{
			try
			{
				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start.", "BorrowLicense");
				SessionManagerLogging.WriteInfoLogEntry("License to be borrowed: 'Name'='" + license.Text + "', 'LicenseIdentifier'='" + license.LicenseIdentifier + "'.");

				// Prepare request
				var handlContainer = this.GetHandleContainer();
				var request = new CmLtRequest { FirmCode = Constants.FirmCode };
				CmLtFlags flags = CmLtFlags.Zip;
				// remoteRequest carries this container's context to the source license in the
				// transfer step below. The container handle is released right after creating it.
				bool contextCreated = CodeMeterApi.CmLtCreateContext(handlContainer, flags, request, null, out byte[] remoteRequest);
				CodeMeterApi.CmRelease(handlContainer);

				if (!contextCreated)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtCreateContext returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "BorrowLicense");
					var errorMessage = "Failed to borrow license '" + license.Text + "'.";
					return new CallResult(CallResultType.ClientError, errorMessage);
				}

				// Prepare validity duration
				if (borrowSeconds <= 0)
				{
					// A zero period means the license's maximum borrow period shortened by the
					// configured reduction. For example, a maximum of 86400 s and a reduction of
					// 3600 s give 82800 s.
					borrowSeconds = System.Math.Max(license.MaxBorrowPeriod - ApplicationSettings.AutomaticBorrowTimeReduction, 0u);
				}

				// Any request is capped at the license maximum. For example, 100000 s with a
				// maximum of 86400 s becomes 86400 s.
				borrowSeconds = System.Math.Min(borrowSeconds, license.MaxBorrowPeriod);

				// must be UTC time in all cases
				var utcNow = System.DateTime.Now;
				// The local time is converted to UTC before the period is added, so the expiration
				// sent with the transfer does not depend on the machine's time zone.
				utcNow = utcNow.ToUniversalTime();
				var requestedExpirationUtc = utcNow.AddSeconds(borrowSeconds);
				SessionManagerLogging.WriteInfoLogEntry($"Requested expiration time for borrowed license: {requestedExpirationUtc:s} (UTC).");

				// Transfer license through server			
				var handleLicense = license.GetHandleLicense(false);
				var transfer = new CmLtTransfer
				{
					BorrowExpirationTime = requestedExpirationUtc.ToCmTime(),
					Ctrl = CmLtTransfer.Option.UseSimpleItems
				};

				// The transfer runs on the source license handle and yields remoteUpdate, which
				// must be imported into this container next.
				bool transferred = CodeMeterApi.CmLtDoTransfer(handleLicense, flags, transfer, remoteRequest, out byte[] remoteUpdate);
				CodeMeterApi.CmRelease(handleLicense);
				// Cleared before the outcome is known, so a failed borrow never leaves borrow info
				// from an earlier run on the license.
				license.LatestNewBorrowInfo = null;

				if (!transferred)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtDoTransfer returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "BorrowLicense");
					var errorMessage = "Failed to borrow license '" + license.Text + "'.";
					return new CallResult(CallResultType.ClientError, errorMessage);
				}

				// Update container
				handlContainer = this.GetHandleContainer();
				flags = CmLtFlags.Zip;
				bool imported = CodeMeterApi.CmLtImportUpdate(handlContainer, flags, remoteUpdate);
				CodeMeterApi.CmRelease(handlContainer);

				if (!imported)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtImportUpdate returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "BorrowLicense");
					var errorMessage = "Failed to borrow license '" + license.Text + "'.";
					// Even when the import failed, the borrow info is re-read from the source
					// history, because the transfer above has already succeeded.
					license.LatestNewBorrowInfo = this.GetBorrowInfo(license);
					return new CallResult(CallResultType.ClientError, errorMessage);
				}
				
				// Confirm transfer
				// Yes, we also have to get the torneTec firm item in addition, because the receipt is required for confirmation and must guarantee possession of the ID_TORNETEC certificate.
				var confirmHandlFirmItem = this.GetHandleFirmItem();
				request = new CmLtRequest { FirmCode = Constants.FirmCode };
				flags = CmLtFlags.Zip;
				// The receipt is created from this container's firm item, not from the container
				// handle. Its failure is only logged, and the confirmation below is still
				// attempted.
				bool receiptCreated = CodeMeterApi.CmLtCreateReceipt(confirmHandlFirmItem, flags, request, out byte[] remoteReceipt);
				CodeMeterApi.CmRelease(confirmHandlFirmItem);

				if (!receiptCreated)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtCreateReceipt returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "BorrowLicense");
				}

				handleLicense = license.GetHandleLicense(false);
				flags = CmLtFlags.Zip;
				// Confirmation runs on a new source license handle. That handle stays open for the
				// history read and the optional cleanup below and is released only at the end.
				bool confirmed = CodeMeterApi.CmLtConfirmTransfer(handleLicense, flags, remoteReceipt);

				// Collect borrowed license information from the client container
				license.LatestNewBorrowInfo = this.GetBorrowInfo(license);
				CmLtHistory[] history = (CmLtHistory[])CodeMeterApi.CmGetInfo(handleLicense, CmGetInfoOption.LicenseTransferInfo2);

				// A failed confirmation is only logged. The method still returns Ok because the
				// update has already been imported into this container.
				if (!confirmed)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtConfirmTransfer returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "BorrowLicense");
				}

				// Cleanup runs only when the count of history items with status CmLthCurrent
				// exceeds LicenseHistoryCleanupLimit, e.g. 11 current items with a limit of 10. A
				// cleanup failure is ignored.
				if (history.Count(item => item.Status == CmLtHistory.HistoryStatus.CmLthCurrent) > ApplicationSettings.LicenseHistoryCleanupLimit)
				{
					// Delete borrowed license remains from the license server
					// Normal BorrowExpire is handled by code meter server
					SessionManagerLogging.WriteInfoLogEntry(this.GetType(), $"Performing Cleanup: HistoryItems of license '{license.Text}' with hidden status will now be deleted.", "BorrowLicense");
					if (!CodeMeterApi.CmLtCleanup(handleLicense, CmLtCleanupOption.ReturnedToServer))
					{
						SessionManagerLogging.WriteErrorLogEntry(this.GetType(), $"An error occurred while trying to delete HistoryItems with hidden status for license '{license.Text}'. The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. The error will be ignored.", "BorrowLicense");
					}
				}

				CodeMeterApi.CmRelease(handleLicense);
				
				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End.", "BorrowLicense");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "BorrowLicense");
				return new CallResult(CallResultType.ClientError, "Failed to borrow license '" + license.Text + "' (LicenseId=" + license.LicenseIdentifier + " on container '" + this.SerialNumber + "'.", ex);
			}

			return CallResult.Ok;
		}

		/// <summary>
		/// Returns a borrowed license.
		/// </summary>
		/// <param name="license">The license to borrow.</param>
		/// <param name="serverLicense">The server license entry.</param>
		/// <returns>The call result.</returns>
		internal CallResult ReturnBorrowedLicense(CmLicenseEntry license, CmLicenseEntry serverLicense)
		{
			try
			{
				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Start.", "ReturnBorrowedLicense");
				SessionManagerLogging.WriteInfoLogEntry("License to be returned: 'Name'='" + license.Text + "', 'LicenseIdentifier'='" + license.LicenseIdentifier + "'.");

				// Prepare request
				var request = new CmLtRequest { FirmCode = Constants.FirmCode };
				// UseContentKey is added here but not in BorrowLicense. The same flags are used
				// for the context and for the transfer at the server.
				var flags = CmLtFlags.UseContentKey | CmLtFlags.Zip;
				var handleLicense = license.GetHandleLicense(false);

				// The context is created on the borrowed entry in this container, and that handle
				// is released before the server side is opened.
				bool result = CodeMeterApi.CmLtCreateContext(handleLicense, flags, request, null, out byte[] remoteRequest);
				CodeMeterApi.CmRelease(handleLicense);

				if (!result)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtCreateContext returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "ReturnBorrowedLicense");
					var errorMessage = "Failed to return license '" + license.Text + "'.";
					return new CallResult(CallResultType.ClientError, errorMessage);
				}

				// Do return at server
				// requires a temporary 'HistoryInfo' for retrieving borrow related information
				var handleServerLicense = serverLicense.GetHandleLicense(false);

				// store the currently saved history items (for getting an information about utilized expiration ) before they will be overwritten
				var currentHistories = (CmLtHistory[])CodeMeterApi.CmGetInfo(handleServerLicense, CmGetInfoOption.LicenseTransferInfo2);

				var transfer = new CmLtTransfer { Ctrl = CmLtTransfer.Option.UseSimpleItems };
				// The transfer result is checked only after the history read and the cleanup
				// below, so both run even when the transfer failed.
				result = CodeMeterApi.CmLtDoTransfer(handleServerLicense, flags, transfer, remoteRequest, out byte[] remoteUpdate);

				// retrieve new borrow related information for this container
				// Note: So far, we only fix our workaround of unsupported list retrieval in CmDongle (WibuCmRaC_v6.62).
				var historyItems = (CmLtHistory[])CodeMeterApi.CmGetInfo(handleServerLicense, CmGetInfoOption.LicenseTransferInfo2);
				// A new borrow record is taken only when the transfer added exactly one history
				// item. For example, 4 items before and 5 after yields the item at index 4. Any
				// other difference leaves LatestNewBorrowInfo null.
				license.LatestNewBorrowInfo = currentHistories.Length + 1 == historyItems.Length ? new CmBorrowedLicenseInfo(historyItems[currentHistories.Length]) : null;

				if (historyItems.Count(history => history.Status == CmLtHistory.HistoryStatus.CmLthCurrent) > ApplicationSettings.LicenseHistoryCleanupLimit)
				{
					// Delete borrowed license remains from the license server
					// Normal BorrowExpired is handled by code meter server
					SessionManagerLogging.WriteInfoLogEntry(this.GetType(), $"Performing Cleanup: HistoryItems of license '{serverLicense.Text}' with hidden status will now be deleted.", "ReturnBorrowedLicense");
					if (!CodeMeterApi.CmLtCleanup(handleServerLicense, CmLtCleanupOption.ReturnedToServer))
					{
						SessionManagerLogging.WriteErrorLogEntry(this.GetType(), $"An error occurred while trying to delete HistoryItems with hidden status for license '{serverLicense.Text}'. The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. The error will be ignored.", "ReturnBorrowedLicense");
					}
				}

				CodeMeterApi.CmRelease(handleServerLicense);

				// The server handle is released before this check, so the early return leaves no
				// server handle open.
				if (!result)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtDoTransfer returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "ReturnBorrowedLicense");
					var errorMessage = "Failed to return license '" + license.Text + "'.";
					return new CallResult(CallResultType.ClientError, errorMessage);
				}

				// Update
				var handleLocalContainer = this.GetHandleContainer();
				flags = CmLtFlags.Zip;
				// The update returned by the server is imported into this container; only after
				// that can this container issue the receipt.
				result = CodeMeterApi.CmLtImportUpdate(handleLocalContainer, flags, remoteUpdate);
				CodeMeterApi.CmRelease(handleLocalContainer);

				if (!result)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtImportUpdate returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "ReturnBorrowedLicense");
					var errorMessage = "Failed to return license '" + license.Text + "'.";
					return new CallResult(CallResultType.ClientError, errorMessage);
				}

				// Confirm transfer at dongle
				// For confirmation we need ID_TORNETEC certificate + request
				var handlFirmItem = this.GetHandleFirmItem();
				request = new CmLtRequest { FirmCode = Constants.FirmCode };
				flags = CmLtFlags.Zip;
				// A receipt failure is only logged, and the confirmation below is still attempted.
				result = CodeMeterApi.CmLtCreateReceipt(handlFirmItem, flags, request, out byte[] remoteReceipt);
				CodeMeterApi.CmRelease(handlFirmItem);

				if (!result)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtCreateReceipt returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "ReturnBorrowedLicense");
				}

				// Confirm
				// Note: Errors here do not reflect return failure. CmAct does not return an error code. For CmAct containers the process is as follows: 
				//		1. Server receives the return call
				//		2. Server receives the confirmation (within 15 minutes)
				//		3. Client receives remote update
				//		4. Client receives remote confirmation (within 15 minutes)
				// So, return works well as long as step 1 has been passed by server, container also has been able to confirm within this time frame. 
				flags = CmLtFlags.Zip;
				handleServerLicense = serverLicense.GetHandleLicense(false);
				// The server license handle is opened anew because the first one was released
				// above.
				result = CodeMeterApi.CmLtConfirmTransfer(handleServerLicense, flags, remoteReceipt);
				CodeMeterApi.CmRelease(handleServerLicense);

				// As the note above explains, a failed confirmation does not make the return fail;
				// the method still returns Ok.
				if (!result)
				{
					var lastError = CodeMeterApi.CmGetLastErrorCode2();
					var message = "Method CodeMeterApi.CmLtConfirmTransfer returned an error. Additional info from method CodeMeterApi.CmGetLastErrorCode2: '" + lastError.ToString() + "'.";
					SessionManagerLogging.WriteErrorLogEntry(this.GetType(), message, "ReturnBorrowedLicense");
				}

				SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "End.", "ReturnBorrowedLicense");
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "ReturnBorrowedLicense");

				// The message names both containers and appends ex.Message directly, without a
				// separator.
				return new CallResult(CallResultType.ClientError, "An error occurred while trying to return borrowed license '" +
					license.Text + "' from container '" + this.SerialNumber + "' to container '" + serverLicense.Container.SerialNumber + "'." + ex.Message, ex);
			}

			return CallResult.Ok;
		}

		/// <summary>
		/// Deletes the expired borrowed licenses.
		/// </summary>
		/// <param name="alsoDeleteReturnedBorrowed">If true, CmLicenseEntries representing returned borrowed licenses will be deleted too, regardless of BorrowExpired value.</param>
		/// <returns>The call result.</returns>
		internal CallResult DeleteExpiredBorrowedLicenses(bool alsoDeleteReturnedBorrowed)
		{
			try
			{
				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "Start (" + this.SerialNumber + ").", "DeleteExpiredBorrowedLicenses");
				SessionManagerLogging.WriteInfoLogEntry(alsoDeleteReturnedBorrowed ? "Expired and returned borrowed license entries will be deleted." : "Only expired borrowed license entries will be deleted. Returned entries which have not yet expired will not be deleted.");
				SessionManagerLogging.WriteInfoLogEntry("Note: While this method is executing for a CmDongle, error entries may occur when calling the method GetHandleLicense(). These entries can be ignored.");

				bool error = false;
				bool deleted = false;
				// The firm item contents and product item infos are read once into a snapshot, and
				// the handle is released before any cleanup. The loop below works on that snapshot
				// while the container changes.
				var handlFirmItem = this.GetHandleFirmItem();
				CmBoxInfo boxInfo = (CmBoxInfo)CodeMeterApi.CmGetInfo(handlFirmItem, CmGetInfoOption.BoxItemInfo);
				var firmItems = CodeMeterApi.CmGetBoxContents2(handlFirmItem, CmGetBoxContentsOption.Firmitem, Constants.FirmCode, boxInfo);
				var piInfos = (CmPiEntryBase[])CodeMeterApi.CmGetInfo(handlFirmItem, CmGetInfoOption.ProductItemInfoExtended);
				CodeMeterApi.CmRelease(handlFirmItem);

				// Note: We have to search descending within the list, because perfoming transfer operations will diminish the list dynamically by one with each deleted borrow license
				for (int i = firmItems.Length - 1; i >= 0; i--)
				{
					var entryInfo = firmItems[i];
					// Each snapshot entry is wrapped in a temporary CmLicenseEntry only to
					// evaluate BorrowExpired and IsReturnedBorrowed. It is not added to the
					// container's collections.
					var tempLicenseEntry = new CmLicenseEntry(this, entryInfo, piInfos.FirstOrDefault(item => item.ProductItemRef == entryInfo.ProductItemRef));

					// Without alsoDeleteReturnedBorrowed only expired borrowings are removed.
					// Returned ones are kept until they expire.
					if (tempLicenseEntry.BorrowExpired || (alsoDeleteReturnedBorrowed && tempLicenseEntry.IsReturnedBorrowed))
					{
						// deleted is set as soon as an entry matches, even if its handle cannot be
						// opened or the cleanup fails, so a refresh still follows.
						deleted = true;
						string name = tempLicenseEntry.Text;
						var firmItemReferenceResult = tempLicenseEntry.GetHandleLicense(true);

						if (firmItemReferenceResult != null)
						{
							if (!CodeMeterApi.CmLtCleanup(firmItemReferenceResult, CmLtCleanupOption.UndoRequest))
							{
								SessionManagerLogging.WriteErrorLogEntry(
									this.GetType(),
									$"An error occurred while trying to delete the expired/returned borrowed license '{name}' (BorrowID='{tempLicenseEntry.TransferId})'. The CodeMeter API returned this error: '{CodeMeterApi.CmGetLastErrorCode2()}'. The error will be ignored.", "DeleteExpiredBorrowedLicenses");
								// A failed cleanup is recorded but does not stop the loop. The
								// remaining entries are still processed, and the method returns
								// CodeMeterError at the end.
								error = true;
							}

							SessionManagerLogging.WriteInfoLogEntry(this.GetType(), "Deleted expired/returned borrowed license '" + name + "' (BorrowID='" + tempLicenseEntry.TransferId + "').", "DeleteExpiredBorrowedLicenses");
							CodeMeterApi.CmRelease(firmItemReferenceResult);
						}
						else
						{
							SessionManagerLogging.WriteInfoLogEntry(
								this.GetType(),
								$"Could not get a valid handle to delete the expired/returned borrowed license '{name}' (BorrowID='{tempLicenseEntry.TransferId})'. This does not have to be an error e.g. if a previous call of CmLtCleanup has already deleted the item.", "DeleteExpiredBorrowedLicenses");
						}
					}
				}

				if (deleted)
				{
					// The refresh runs once after all deletions, so the license collections are
					// rebuilt a single time from the changed container.
					this.Refresh();
				}

				SessionManagerLogging.WriteInfoLogEntry(typeof(CmContainer), "End (" + this.SerialNumber + ").", "DeleteExpiredBorrowedLicenses");

				if (error)
				{
					// Reached after the refresh, so the instance already reflects the entries that
					// were removed.
					return new CallResult(CallResultType.CodeMeterError, "Not all expired/returned borrowed licenses could be deleted.");
				}

				return CallResult.Ok;
			}
			catch (System.Exception ex)
			{
				SessionManagerLogging.WriteExceptionLogEntry(this.GetType(), true, ex, "DeleteExpiredBorrowedLicenses");
				return new CallResult(CallResultType.ClientError, "Failed to delete all expired borrowed licenses  container '" + this.SerialNumber + "'.", ex);
			}
		}
		#endregion

		#region ToString
		/// <summary>
		/// Creates a human-readable string which represents the serial number of the container.
		/// </summary>
		/// <returns>A human-readable string using the format #-####, where # represents a single digit code and #### represents one to five digits of the serial number.</returns>
		public override string ToString()
		{
			// Same text as SerialNumber, in BoxMask-Serial form.
			return this.SerialNumber;
		}
		#endregion
	}
}
