using System;
using System.Net.NetworkInformation;
using System.Collections.ObjectModel;
using torneTec.SessionManagerGUI.Utils;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// View model for mac addresses
	/// </summary>
	public class MacAddressViewModel
	{
		/// <summary>
		/// Network interface description.
		/// </summary>
		public string Description
		{
			get
			{
				// A null interface is the placeholder row added after a failed read; every
				// property shows "--" for it.
				if (this.networkInterface == null)
				{
					return "--";
				}
				return this.networkInterface.Description;
			}
		}

		/// <summary>
		/// Network interface name.
		/// </summary>
		public string Name
		{
			get
			{
				if (this.networkInterface == null)
				{
					return "--";
				}
				return this.networkInterface.Name;
			}
		}

		/// <summary>
		/// Phyiscal address.
		/// </summary>
		public string PhysicalAddress
		{
			get
			{
				if (this.networkInterface == null)
				{
					return "--";
				}
				// PhysicalAddress.ToString gives the bytes as hex digits with no separators, e.g.
				// "001122AABBCC".
				return this.networkInterface.GetPhysicalAddress().ToString();
			}
		}

		/// <summary>
		/// table of adresses 
		/// </summary>
		public static ObservableCollection<MacAddressViewModel> Table
		{
			get
			{
				return table;
			}
		}

		/// <summary>
		/// Clears the table content.
		/// </summary>
		public static void Clear()
		{
			// clear the static table
			table.Clear();
		}

		/// <summary>
		/// Reads available mac addresses to static table.
		/// </summary>
		/// <returns>False, if error occurs.</returns>
		internal static bool ReadToCache()
		{
			// true means OK!
			bool validReading = true;
			// clear the static table
			table.Clear();

			// read adresses
			try
			{
				// Every interface is listed, including loopback and tunnel adapters, and some of
				// these may have an empty address.
				NetworkInterface[] localMachInterfaces = NetworkInterface.GetAllNetworkInterfaces();
				// add them to the table 
				foreach (var ni in localMachInterfaces)
				{
					// create view model for the interface
					MacAddressViewModel mavm = new MacAddressViewModel(ni);

					// remember in table
					table.Add(mavm);
				}
			}
			catch (Exception ex)
			{
				// On failure the table may already hold some rows from before the exception,
				// followed by one placeholder row.
				validReading = false;
				// log ...
				string txt = "Failed reading the network interfaces.";
				MessageHandler.Instance.WriteExceptionToLog(txt, ex, true);

				// in the table we will show empty content
				var empty = new MacAddressViewModel(null);
				// The placeholder keeps the grid from looking empty without explanation.
				table.Add(empty);
			}
			return validReading;
		}

		/// <summary>
		/// hidden constructor
		/// </summary>
		/// <param name="networkInterface"></param>
		private MacAddressViewModel(NetworkInterface networkInterface)
		{
			this.networkInterface = networkInterface;
		}
		// network interface
		private System.Net.NetworkInformation.NetworkInterface networkInterface;
		// -------------------------------------

		/// <summary>
		/// the static table. Use this one when binding
		/// </summary>
		private static ObservableCollection<MacAddressViewModel> table = new ObservableCollection<MacAddressViewModel>();
	}
}
