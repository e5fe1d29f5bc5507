namespace torneTec.HtmlViewComponent
{
    using torneTec.Common.AutomationBase;
    using torneTec.Common.FrameComponent;
    using torneTec.Common.HelpAccess;
    using torneTec.Common.HtmlViewComponent;
    using torneTec.Common.MessageHandler;
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security;

    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IHtmlViewComponent))]
    [ComVisible(true)]
    [ProgId("torneTec.HtmlViewComponent")]
    public class HtmlViewComponent : IHtmlViewComponent, IFrameComponent, IDsHtmlViewComponent
    {
        /// <summary>
        /// Static entry used by other classes of this component. Does nothing once the instance is
        /// gone or before SetSite created a message handler. Timed-dismiss popups are not passed to
        /// DisplayMessages, so they never get an owned dialog.
        /// </summary>
        internal static void SubmitMessage(BaseMessage messageData)
        {
            if (Instance != null && Instance.MessageHandler != null)
            {
                IMessage result = Instance.MessageHandler.SubmitMessage(messageData, null, null);
                if (result != null &&
                    messageData.DialogFormat != DialogFormat.PopupTimedDismissAppModal &&
                    messageData.DialogFormat != DialogFormat.PopupTimedDismissSystemModal)
                {
                    Instance.MessageHandler.DisplayMessages(Instance.GetMessageDialogOwner(), result, null, Properties.Resources.MessageDialogTitle);
                }
            }
        }

        /// <summary>
        /// Returns null when no instance exists, or when the new document is not an
        /// HtmlDocumentWindow. Requires CreateUserInterface to have run, since HtmlDocumentType is
        /// set there.
        /// </summary>
        internal static HtmlDocumentWindow CreateHtmlDocumentWindow()
        {
            HtmlDocumentWindow htmlDocumentWindow = null;
            if (Instance != null)
            {
                htmlDocumentWindow = Instance.HtmlDocumentType.NewDocument() as HtmlDocumentWindow;
            }
            return htmlDocumentWindow;
        }

        internal static void EnsureAlive()
        {
            AutomationUtilities.EnsureAlive<HtmlViewComponent>(Instance);
        }

        /// <summary>
        /// Silently does nothing if there is no instance or the help manager service is not
        /// registered.
        /// </summary>
        internal static void OpenContextHelp(int helpId)
        {
            if (Instance != null)
            {
                IHelpManager helpManager = Instance.ServiceProvider.GetService(typeof(IHelpManager).GUID) as IHelpManager;
                if (helpManager != null)
                {
                    helpManager.DisplayHelp(null, helpId, HelpCommands.HtmlTopic, 0);
                }
            }
        }

        /// <summary>
        /// These three values must match the module numbers set in the message classes, so that
        /// messages resolve to this module.
        /// </summary>
        private const int MainModuleNummber = 2;
        private const int SubmoduleNumber = 290;
        private const string ModuleName = "HtmlViewComponent";

        #region Static Constructor and helpers to hide SilentUpdate of HtmlViewEmulator

        // See: https://msdn.microsoft.com/library/ee330730(v=vs.85).aspx#browser_emulation
        private const Int32 BrowserEmulationMode = 11001;

        // status: https://msdn.microsoft.com/en-us/library/ms537188(v=vs.85).aspx
        private const Int32 FeatureDisableNavigationSounds = 21;

        // Possible constants for dwFlags:
        // PROCESS_ONLY (0x00000002) — Setting is process global
        // Not given by MS, constant is in wininet.h
        private const Int32 SetFeatureOnProcess = 0x00000002;

        [DllImport("urlmon.dll")]
        [return: MarshalAs(UnmanagedType.Error)]
        private static extern int CoInternetSetFeatureEnabled(int featureEntry, [MarshalAs(UnmanagedType.U4)] int dwFlags, bool fEnable);

        /// <summary>
        /// Set WebBrowser control to use a specific Internet Explorer version based on BrowserEmulationMode
        /// This emulates IE11 always.
        /// Thisreplaces most of the FeatureControl entries since the hotfix does not work anymore.
        /// It is OK to call this function multiple times.
        /// This will assure unconditional usage of latest available IE emulation on this system.
        /// </summary>
        static private void SetBrowserEmulation()
        {
            try
            {
                // Value name is the running executable's file name, e.g. a process "tool" gives
                // "tool.exe"; the emulation settings apply per executable.
                string application = Process.GetCurrentProcess().ProcessName + ".exe";
                RegistryKey rk;

                // These settings are NOT deactivated by the program crash hotfix.
                // Set the browser emulation to the current document mode used by IE.
                rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
                if (rk != null)
                {
                    rk.SetValue(application, BrowserEmulationMode, RegistryValueKind.DWord);
                }
                rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
                if (rk != null)
                {
                    rk.SetValue(application, BrowserEmulationMode, RegistryValueKind.DWord);
                }

                // A value of 1 turns GPU rendering on for this executable.
                rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_GPU_RENDERING");
                if (rk != null)
                {
                    rk.SetValue(application, 1, RegistryValueKind.DWord);
                }
                rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_GPU_RENDERING");
                if (rk != null)
                {
                    rk.SetValue(application, 1, RegistryValueKind.DWord);
                }
            }
            catch (SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Runs once per process before the first instance is created, so the settings are in place
        /// before any browser control is created.
        /// </summary>
        static HtmlViewComponent()
        {
            // Set emulation mode of IE to actual version and deactivate fallback mode.
            // (aka FeatureControl settings)
            SetBrowserEmulation();

            // Avoid playing the audible feedback of navigation events if
            // sounds are activated in windows. This is not working by using
            // the registry key HKCU\Software\Microsoft\Internet Explorer\Main\
            //  FeatureControl\FEATURE_DISABLE_NAVIGATION_SOUNDS. It depends on the
            // IE_FEATURE_DISABLE_NAVIGATION_SOUNDS feature being set at process
            // level on the Browser Control, has no effect if set at page level.
            //
            // https://msdn.microsoft.com/library/windows/desktop/dd565704(v=vs.85).aspx
            CoInternetSetFeatureEnabled(FeatureDisableNavigationSounds, SetFeatureOnProcess, true);
        }

        #endregion

        /// <summary>
        /// Holds instance of component while it is created until it is somehow (not) disconnected.
        /// </summary>
        private static HtmlViewComponent Instance { get; set; }

        private IFrameComponentSite Site { get; set; }

        private IDocumentType HtmlDocumentType { get; set; }

        private IMessageHandler MessageHandler { get; set; }

        private readonly HtmlViews views = new HtmlViews();

        private readonly HtmlViewManagement automationFacade;

        /// <summary>
        /// The last constructed object becomes the static Instance used by the static helpers.
        /// </summary>
        public HtmlViewComponent()
        {
            Instance = this;
            this.automationFacade = new HtmlViewManagement(this.views);
            ServiceProvider = new Common.ServiceProvider.ServiceProvider();
        }

        /// <summary>
        /// Saves the service provider.
        /// </summary>
        private Common.ServiceProviderInterfaces.ISpServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// Gets the owner window handle for message dialog. 
        /// </summary>
        /// <returns>The owner window handle for message dialog.</returns>
        private IntPtr GetMessageDialogOwner()
        {
            // Zero is returned when no owner provider is available, so the message dialog has no
            // owner.
            IntPtr ownerWindowHandle = IntPtr.Zero;

            // HTML view can be used in standalone without calling Init
            if (ServiceProvider != null)
            {
                Common.WindowServices.IOwnerWindowProvider ownerWindowProvider = ServiceProvider.GetService(typeof(Common.WindowServices.IOwnerWindowProvider).GUID) as Common.WindowServices.IOwnerWindowProvider;
                if (ownerWindowProvider != null)
                {
                    ownerWindowHandle = ownerWindowProvider.GetDefaultOwnerWindowHandle();
                }
            }
            return ownerWindowHandle;
        }

        /// <summary>
        /// Handler for the site's CreateUserInterface event. The document type is only for viewing:
        /// it cannot be created, printed or saved.
        /// </summary>
        private void CreateUserInterface(object sender, CreateUserInterfaceEventArgs e)
        {
            Command.DefineCommands(this.Site);

            // HTML document type
            this.HtmlDocumentType = e.CreateDocumentType(Id.DocumentType.HtmlDocumentType);
            this.HtmlDocumentType.CreateDocumentWindow = this.CreateDocumentWindow;
            this.HtmlDocumentType.TestFileType = this.TestFileType;
            this.HtmlDocumentType.UnsavedDocumentTitle = Properties.Resources.UnsavedHtmlDocumentTitle;
            // FileExtensions lists ".xml" too; TestFileType gives it only Optional confidence.
            this.HtmlDocumentType.FileExtensions = new string[] { ".html", ".htm", ".xml" };
            this.HtmlDocumentType.FileFilter = Properties.Resources.HtmlDocumentFileFilter;
            ((IIconHolder)this.HtmlDocumentType).Bitmap = Properties.Resources.HtmlDocumentIcon;
            this.HtmlDocumentType.CanBeCreated = false;
            this.HtmlDocumentType.CanBePrinted = false;
            this.HtmlDocumentType.CanBeSaved = false;
            this.HtmlDocumentType.CanBeSavedAs = false;
        }

        private object CreateDocumentWindow()
        {
            return this.views.CreateDocumentWindow();
        }

        /// <summary>
        /// Rates how well this component can open a file. An empty or whitespace name gives None.
        /// Unknown extensions also give None.
        /// </summary>
        private FileOpenConfidence TestFileType(string fileName)
        {
            FileOpenConfidence result = FileOpenConfidence.None;
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                HtmlDocumentWindow documentWindow = null;
                // A name that does not parse as a URI, or a failed lookup, is ignored and falls
                // through to the extension check.
                try
                {
                    Uri uri = new Uri(fileName, UriKind.RelativeOrAbsolute);
                    documentWindow = this.views.TryGetDocumentWindow(uri);
                }
                catch (Exception)
                {
                }

                if (documentWindow != null)
                {
                    // We already have an HTML document window for that file; make it visible
                    ((IDsHtmlView)documentWindow).Activate();
                    // Exact is claimed because the file is already shown in an open window.
                    result = FileOpenConfidence.Exact;
                }
                else
                {
                    // Extension matching ignores case, e.g. "Page.HTM" gives Recommended.
                    FileInfo file = new FileInfo(fileName);

                    switch (file.Extension.ToLowerInvariant())
                    {
                        case ".html":
                        case ".htm":
                            result = FileOpenConfidence.Recommended;
                            break;
                        case ".xml":
                            result = FileOpenConfidence.Optional;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Handler for the site's Disconnect event. Clears Instance so the static helpers become
        /// no-ops; ServiceProvider is null afterwards, so the service must be unregistered first.
        /// </summary>
        private void Disconnect(object sender, EventArgs e)
        {
            this.ServiceProvider.UnregisterService(typeof(torneTec.Common.HtmlViewComponent.IDsHtmlViewComponent).GUID);

            Instance = null;
            this.Site = null;
            this.ServiceProvider = null;
            this.MessageHandler = null;
        }

        /// <summary>
        /// The message handler must exist before any event fires, since the handlers may submit
        /// messages.
        /// </summary>
        void IFrameComponent.SetSite(IFrameComponentSite site)
        {
            // Initialize the message handler
            this.MessageHandler = MessageHandlerFactory.CreateMessageHandler(MainModuleNummber, SubmoduleNumber, ModuleName);

            this.Site = site;

            // Subscribe to events
            site.CreateUserInterface += this.CreateUserInterface;
            site.Disconnect += this.Disconnect;

            // Register services
            this.ServiceProvider.RegisterService(this, typeof(torneTec.Common.HtmlViewComponent.IDsHtmlViewComponent).GUID);
        }

        string IFrameComponent.Name { get { return ModuleName; } }

        IDsHtmlViews IDsHtmlViewComponent.Views
        {
            get { return this.views; }
        }

        object IDsHtmlViewComponent.AutomationObject { get { return this.automationFacade; } }
    }
}
namespace torneTec.HtmlViewComponent
{
    /// <summary>
    /// Numeric identifiers for the host: command, document type and help topic.
    /// </summary>
    internal static class Id
    {
        internal static class Command
        {
            internal const int RefreshDocument = 34901;
        }

        internal static class DocumentType
        {
            internal const int HtmlDocumentType = 38108;
        }

        internal static class HelpTopic
        {
            internal const int HtmlViewHelp = 34900;
        }
    }
}
