// Resources of the licensing view models (Resources.resx), in the form the resource designer writes.
namespace torneTec.InstallationManager.Licensing.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.InstallationManager.Licensing.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string BrowseContextFile => ResourceManager.GetString("BrowseContextFile");
        internal static string BrowseUpdateFile => ResourceManager.GetString("BrowseUpdateFile");
        internal static string GenerateLegacyInstallationFilesCompleted_An_error_occurred => ResourceManager.GetString("GenerateLegacyInstallationFilesCompleted_An_error_occurred");
        internal static string GenerateLegacyInstallationFilesCompleted_Could_not_download_valid_license_files => ResourceManager.GetString("GenerateLegacyInstallationFilesCompleted_Could_not_download_valid_license_files");
        internal static string GenerateLegacyInstallationFilesCompleted_Successfully => ResourceManager.GetString("GenerateLegacyInstallationFilesCompleted_Successfully");
        internal static string LegacyInstallationStartupViewModel_Description => ResourceManager.GetString("LegacyInstallationStartupViewModel_Description");
        internal static string LegacyInstallationStartupViewModel_DisplayName => ResourceManager.GetString("LegacyInstallationStartupViewModel_DisplayName");
        internal static string LegacyInstallationViewModel_ChooseLicenses_Description => ResourceManager.GetString("LegacyInstallationViewModel_ChooseLicenses_Description");
        internal static string LegacyInstallationViewModel_ChooseLicenses_DisplayName => ResourceManager.GetString("LegacyInstallationViewModel_ChooseLicenses_DisplayName");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_CanNotCreateFileInFolder => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_CanNotCreateFileInFolder");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_DoYouReallyWantToGenerateFiles => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_DoYouReallyWantToGenerateFiles");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_ErrorCreatingFile => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_ErrorCreatingFile");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_FilesAlreadyExist => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_FilesAlreadyExist");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_FolderAlreadyContainsFiles => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_FolderAlreadyContainsFiles");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_GenerateFiles => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_GenerateFiles");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_NoLicenseSelected => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_NoLicenseSelected");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_NodSPACEReleaseSelected => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_NodSPACEReleaseSelected");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_SelectTargetFolder => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_SelectTargetFolder");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifyAtLeastOneLicense => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifyAtLeastOneLicense");
        internal static string LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifydSPACERelease => ResourceManager.GetString("LegacyInstallationViewModel_ConfirmNavigationRequest_SpecifydSPACERelease");
        internal static string LegacyInstallationViewModel_Failed_DisplayName => ResourceManager.GetString("LegacyInstallationViewModel_Failed_DisplayName");
        internal static string LegacyInstallationViewModel_Finished_DisplayName => ResourceManager.GetString("LegacyInstallationViewModel_Finished_DisplayName");
        internal static string LicenseActivationViewModel_DisplayName => ResourceManager.GetString("LicenseActivationViewModel_DisplayName");
        internal static string LicenseActivationViewModel_LongDescription => ResourceManager.GetString("LicenseActivationViewModel_LongDescription");
        internal static string LicenseActivationViewModel_LongDescription2 => ResourceManager.GetString("LicenseActivationViewModel_LongDescription2");
        internal static string LicenseAlert_Caption_FoundLicenses => ResourceManager.GetString("LicenseAlert_Caption_FoundLicenses");
        internal static string LicenseAlert_Message_FoundLicenses => ResourceManager.GetString("LicenseAlert_Message_FoundLicenses");
        internal static string LicenseBorrowingViewModel_ConfirmNavigationRequest_BorrowPeriodTooLong => ResourceManager.GetString("LicenseBorrowingViewModel_ConfirmNavigationRequest_BorrowPeriodTooLong");
        internal static string LicenseBorrowingViewModel_ConfirmNavigationRequest_EnteredBorrowPeriodExceedsMaximum => ResourceManager.GetString("LicenseBorrowingViewModel_ConfirmNavigationRequest_EnteredBorrowPeriodExceedsMaximum");
        internal static string LicenseOverviewViewModel_DeleteExpiredBorrowedLicenses_Delete_expired_borrowed_licenses => ResourceManager.GetString("LicenseOverviewViewModel_DeleteExpiredBorrowedLicenses_Delete_expired_borrowed_licenses");
        internal static string LicenseOverviewViewModel_DeleteExpiredBorrowedLicenses_Do_you_really_want_to_delete_all_expired_borrowed_licenses_ => ResourceManager.GetString("LicenseOverviewViewModel_DeleteExpiredBorrowedLicenses_Do_you_really_want_to_delete_all_expired_borrowed_licenses_");
        internal static string LicenseOverviewViewModel_LongDescription => ResourceManager.GetString("LicenseOverviewViewModel_LongDescription");
        internal static string LicenseOverviewViewModel_Title_License_Overview => ResourceManager.GetString("LicenseOverviewViewModel_Title_License_Overview");
        internal static string RenewBorrowedViewModel_ConfirmNavigationRequest_Do_you_really_want_to_return_the__0__checked_license_s___ => ResourceManager.GetString("RenewBorrowedViewModel_ConfirmNavigationRequest_Do_you_really_want_to_return_the__0__checked_license_s___");
        internal static string RenewBorrowedViewModel_ConfirmNavigationRequest_No_License_checked => ResourceManager.GetString("RenewBorrowedViewModel_ConfirmNavigationRequest_No_License_checked");
        internal static string RenewBorrowedViewModel_ConfirmNavigationRequest_Return_borrowed_licenses_ => ResourceManager.GetString("RenewBorrowedViewModel_ConfirmNavigationRequest_Return_borrowed_licenses_");
        internal static string RenewBorrowedViewModel_ConfirmNavigationRequest_Specify_at_least_one_license_to_be_returned_ => ResourceManager.GetString("RenewBorrowedViewModel_ConfirmNavigationRequest_Specify_at_least_one_license_to_be_returned_");
        internal static string RenewBorrowedViewModel_DisplayNameFinish_Return_Borrowed_Licenses_Completed_ => ResourceManager.GetString("RenewBorrowedViewModel_DisplayNameFinish_Return_Borrowed_Licenses_Completed_");
        internal static string RenewBorrowedViewModel_DisplayNameFinish_Return_Borrowed_Licenses_Failed => ResourceManager.GetString("RenewBorrowedViewModel_DisplayNameFinish_Return_Borrowed_Licenses_Failed");
        internal static string RenewBorrowedViewModel_DisplayNameReturnableLicenses_Return_Borrowed_Licenses => ResourceManager.GetString("RenewBorrowedViewModel_DisplayNameReturnableLicenses_Return_Borrowed_Licenses");
        internal static string RenewBorrowedViewModel_LongDescriptionReturnableLicenses_Choose_the_borrowed_license_s__to_be_returned__ => ResourceManager.GetString("RenewBorrowedViewModel_LongDescriptionReturnableLicenses_Choose_the_borrowed_license_s__to_be_returned__");
        internal static string ResultOverviewLabel_State_of_your_processed_licenses => ResourceManager.GetString("ResultOverviewLabel_State_of_your_processed_licenses");
        internal static string TicketInfoViewModel_CreateReport_An_error_occurred_while_trying_to_generate_a_report_xml_file__The_following_message_was_received____0__ => ResourceManager.GetString("TicketInfoViewModel_CreateReport_An_error_occurred_while_trying_to_generate_a_report_xml_file__The_following_message_was_received____0__");
        internal static string TicketInfoViewModel_CreateReport_Could_not_generate_report_file => ResourceManager.GetString("TicketInfoViewModel_CreateReport_Could_not_generate_report_file");
        internal static string TicketInfoViewModel_ImportFromReport_Could_not_get_any_ticket_information_from_the_following_file___0__ => ResourceManager.GetString("TicketInfoViewModel_ImportFromReport_Could_not_get_any_ticket_information_from_the_following_file___0__");
        internal static string TicketInfoViewModel_ImportFromReport_Error => ResourceManager.GetString("TicketInfoViewModel_ImportFromReport_Error");
        internal static string UserInteraction_GetTicketsFromReport_An_error_occurred => ResourceManager.GetString("UserInteraction_GetTicketsFromReport_An_error_occurred");
        internal static string WibuBoxViewModel_WibuBoxCanNotBeDisabled => ResourceManager.GetString("WibuBoxViewModel_WibuBoxCanNotBeDisabled");
        internal static string WibuBoxViewModel_WibuBoxIsAlreadyDisabled => ResourceManager.GetString("WibuBoxViewModel_WibuBoxIsAlreadyDisabled");
    }
}
