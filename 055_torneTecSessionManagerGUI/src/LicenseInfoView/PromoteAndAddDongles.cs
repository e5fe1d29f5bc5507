using System;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// Represents dongles to be promoted and added at installation sets.
	/// </summary>
	public class PromoteAndAddDongles
	{
		internal PromoteAndAddDongles(String licenseID)
		{
			// The ID is fixed at creation; only the selection can change.
			this.LicenseID = licenseID;
		}

		public bool IsSelected { get; set; }

		public string LicenseID { get; private set; }
	}
}
