// Resources of the licensing layer (Resources.resx), in the form the resource designer writes.
namespace torneTec.SessionManager.Licensing.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("torneTec.SessionManager.Licensing.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string CmContainer_Description_CmActIdDongle => ResourceManager.GetString("CmContainer_Description_CmActIdDongle");
        internal static string CmContainer_Description_CmActIdActDefault => ResourceManager.GetString("CmContainer_Description_CmActIdActDefault");
        internal static string CmContainer_Description_CmActIdActArchive => ResourceManager.GetString("CmContainer_Description_CmActIdActArchive");
        internal static string CmContainer_Description_CmActIdActBorrowTarget => ResourceManager.GetString("CmContainer_Description_CmActIdActBorrowTarget");
        internal static string CmContainer_Description_CmActIdActCrypt => ResourceManager.GetString("CmContainer_Description_CmActIdActCrypt");

        // Activation data (CodeMeter licence update files) of the containers this application creates.
        // None ships: the entries are absent from Resources.resx, GetObject answers null, and
        // CreateCmActContainer logs "No lif data" and creates nothing.
        internal static byte[] torneTec_Activation_Container => (byte[])ResourceManager.GetObject("torneTec_Activation_Container");
        internal static byte[] torneTec_Activation_Container__HA => (byte[])ResourceManager.GetObject("torneTec_Activation_Container__HA");
        internal static byte[] torneTec_Activation_Container_TestUfc => (byte[])ResourceManager.GetObject("torneTec_Activation_Container_TestUfc");
        internal static byte[] torneTec_Activation_Container__HA__TestUfc => (byte[])ResourceManager.GetObject("torneTec_Activation_Container__HA__TestUfc");
        internal static byte[] torneTec_Borrow_Container => (byte[])ResourceManager.GetObject("torneTec_Borrow_Container");
        internal static byte[] torneTec_Borrow_Container_TestUfc => (byte[])ResourceManager.GetObject("torneTec_Borrow_Container_TestUfc");
    }
}
