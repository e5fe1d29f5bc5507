using System;
using torneTec.SessionManagerInterfaces;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
	/// <summary>
	/// Represents install sets to be promoted and added at installation sets
	/// </summary>
	public class PromoteAndAddInstallationSet
	{
		public PromoteAndAddInstallationSet(IInstallationSet installationSet)
		{
			// DisplayName and RootPath read through to this set on every access, so they follow
			// its current values.
			this.InstallationSet = installationSet;
		}

		public bool IsSelected { get; set; }

		public IInstallationSet InstallationSet { get; private set; }

		public String DisplayName
		{
			get
			{
				return this.InstallationSet.DisplayName;
			}
		}

		public String RootPath
		{
			get
			{
				return this.InstallationSet.RootDirectory;
			}
		}

	}
}
