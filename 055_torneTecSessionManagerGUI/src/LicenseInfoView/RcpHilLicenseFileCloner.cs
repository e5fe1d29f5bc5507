using System;
using System.Collections.Generic;
using System.IO;
using UserMessages = torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// This helper class keeps track of displayed RCP HIL 7.2 cloned license files.
	/// </summary>
	internal class RcpHilLicenseFileCloner
	{
		// singleton pattern
		private static RcpHilLicenseFileCloner theRcpHilLicenseFileCloner;
		// cloned license file -> stem license file
		private Dictionary<String, String> rcpHilLicFileClone = new Dictionary<String, String>();
		// private hidden ctor
		private RcpHilLicenseFileCloner() { }

		internal static RcpHilLicenseFileCloner Instance
		{
			get
			{
				// The lazy creation is not guarded by a lock, so it is meant for use from a single
				// thread.
				if (theRcpHilLicenseFileCloner == null)
				{
					theRcpHilLicenseFileCloner = new RcpHilLicenseFileCloner();
				}
				return theRcpHilLicenseFileCloner;
			}
		}
		// single pattern ----------

		/// <summary>
		/// This method returns true if the given clone is required and successfully added.
		/// </summary>
		/// <param name="location1">cloned license file in proper result directory bin/.../*.lic</param>
		/// <param name="location2">stem license file in config folder *.lic</param>
		/// <returns></returns>
		internal bool DemandClone(String location1, String location2)
		{ 
			bool bDemanded = false;
			// The first registration of a clone wins; a later call with the same clone keeps the
			// first stem and returns false.
			if(!this.rcpHilLicFileClone.ContainsKey(location1))
			{
				this.rcpHilLicFileClone[location1] = location2;
				bDemanded = true;
			}
			return bDemanded;
		}

		/// <summary>
		/// This method is required for unit testing purposes only.
		/// </summary>
		internal void Clear()
		{
			this.rcpHilLicFileClone.Clear();
		}

		/// <summary>
		/// This method copies the contents of the leftmost file system location towards the right space.
		/// </summary>
		internal void UpdateRcpHilLicFileClone()
		{
			// Each file is copied from the key to the value, overwriting it. Keys are documented
			// as the clone in bin and values as the stem in the config folder, so the copy runs
			// clone to stem.
			foreach (String leftmost in this.rcpHilLicFileClone.Keys)
			{
				try
				{
					FileInfo fi = new FileInfo(leftmost);
					// A failed copy is logged and the remaining pairs are still processed.
					fi.CopyTo(this.rcpHilLicFileClone[leftmost],true);
				}
				catch (Exception e)
				{
					// log
					UserMessages.MessageHandler.Instance.WriteExceptionToLog(
						String.Format("Failed synchonizing license clone for RCP & HIL greater equal 7.2: '{0}' '{1}'",leftmost,this.rcpHilLicFileClone[leftmost]), e, true);
				}
			}
		}
	}
}
