/*
 * Wraps each dongle reported by DongleContentProvider in a view model for display and keeps these
 * wrappers in one static observable table that views bind to. Refresh first refreshes the dongle
 * provider and the session manager's license information, then rebuilds the table from scratch.
 * The table and IsAnyDongleConnected therefore reflect the dongles only as of the last Refresh
 * call. Each wrapper formats labelled strings from its dongle and builds its picture only when
 * first asked.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using torneTec.SessionManagerGUI.Dongles;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// View model for dongle licenses.
	/// </summary>
	public class DongleViewModel
	{
		#region Fields --------------------------------
		
		private readonly Dongle dongle;
		private BitmapSource image;

		#endregion
		#region Properties --------------------------------

		/// <summary>
		/// Static table of available dongles.
		/// </summary>
		public static ObservableCollection<DongleViewModel> Table
		{
			get
			{
				return table;
			}
		}

		#endregion
		#region Interface --------------------------------

		private DongleViewModel(Dongle dongle)
		{
			this.dongle = dongle;
		}

		public string LicenseId
		{
			get
			{
				return "LicenseID: " + dongle.LicenseIdentificationNumber.ToString();
			}
		}

		public string DongleType
		{
			get
			{
				if (dongle.IsCodeMeterDongle)
				{
					return "Technology: CodeMeter";
				}
				else
				{
					return "Technology: WibuKey";
				}
			}
		}

		public string SerialNumber
		{
			get
			{
				// Joins the high and low parts with a dash; SerialHigh 3 and SerialLow 1234 give
				// "Serial: 3-1234".
				return "Serial: " + dongle.SerialHigh.ToString() + "-" + dongle.SerialLow.ToString();
			}
		}

		public BitmapSource Image
		{
			get
			{
				// The bitmap is converted on first access and then cached in the image field for
				// this wrapper's lifetime. The same CodeMeter flag that DongleType reads picks
				// which resource is used.
				if (image == null)
				{
					if (dongle.IsCodeMeterDongle)
					{
						image = Imaging.CreateBitmapSourceFromHBitmap(Properties.Resources.cmstick.GetHbitmap(),
													IntPtr.Zero,
													System.Windows.Int32Rect.Empty,
													BitmapSizeOptions.FromEmptyOptions());
					}
					else
					{
						image = Imaging.CreateBitmapSourceFromHBitmap(Properties.Resources.wibu_box_u.GetHbitmap(),
													IntPtr.Zero,
													System.Windows.Int32Rect.Empty,
													BitmapSizeOptions.FromEmptyOptions());

					}
				}
				return image;
			}
		}

		public bool UsedByInstallationSet { get; private set; }

		#endregion

		/// <summary>
		/// Refreshes the static dongle table content.
		/// </summary>
		internal static void Refresh()
		{
			var installationSetServer = ApplicationState.Instance.SessionManager;

			DongleContentProvider.Refresh();
			installationSetServer.RefreshLicenseInformation();

			// Clearing before adding makes dongles that are no longer reported drop out, while the
			// same collection instance stays bound and raises change notifications.
			Table.Clear();
			foreach (var dongle in DongleContentProvider.Dongles)
			{
				DongleViewModel wrapper = new DongleViewModel(dongle);
				// Every listed dongle is marked as used here; the flag is not worked out per
				// dongle.
				wrapper.UsedByInstallationSet = true;
				Table.Add(wrapper);
			}
		}

		/// <summary>
		/// Is any dongle connected to the system?
		/// </summary>
		public static bool IsAnyDongleConnected
		{
			// Reads the cached table, so this is false until a Refresh has found at least one
			// dongle.
			get { return Table.Count > 0; }
		}

		#region Fields --------------------------------

		private static ObservableCollection<DongleViewModel> table = new ObservableCollection<DongleViewModel>();

		#endregion
	}
}
