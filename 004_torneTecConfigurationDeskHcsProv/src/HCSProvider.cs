using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using static torneTec.ConfigurationDesk.Initialize.HcsProviderLicenseHelper;
using torneTec.ConfigurationDesk.Initialize;
using torneTec.HostCoreServer;
using System.Runtime.InteropServices;
using torneTec.Common.Foundation.GUIDataStructures.Misc;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.ComAdapter;
using torneTec.ConfigurationDesk.HcsProvider.EventHandlerInstaller;


namespace torneTec.ConfigurationDesk.HcsProvider
{
  /// <summary>
  /// <p>This interface is used to export the methods of <see cref="torneTec.ConfigurationDesk.HcsProvider"/> via COM Interop. Use the <b>CreateObject</b> method in your Visual Basic script to create an instance of <b>HCSProvider</b>, that implements this interface.</p>
  /// </summary>
  /// <seealso cref="torneTec.ConfigurationDesk.HcsProvider"/>
  /// <isInInterface>true</isInInterface>
  /// <example>
  /// <h4><span style="font-family:Verdana;">Examples</span></h4>
  /// <h5><span style="font-family:Verdana;">Example 1: Start CoreManagementComponent, get and use ICoreManagement</span></h5>
  /// <div class="tablediv">
  /// <table class="dtTABLE" cellspacing="0" border="0" cellpadding="2">
  /// <tbody><tr valign="top">
  /// <th align="left" width="50%">
  /// <p><span style="font-family:Verdana;font-size:xx-small;color:#ffffff;">Visual Basic
  /// </span></p>
  /// </th></tr>
  /// <tr valign="top">
  /// <td width="50%">
  /// <div class="clsMem"><pre>
  /// Dim HCSProvider
  /// 
  /// <span class="approv_keyword">'Get and use ICoreManagement</span>
  /// Set HCSProvider = CreateObject("torneTec.ConfigurationDesk.HcsProvider")
  /// Set CoreManagement = HCSProvider.CoreManagementMethod
  /// CoreManagement.Version
  /// </pre></div>
  /// </td>
  /// </tr>
  /// </tbody></table>
  /// </div>
  /// </example>
  [ComVisible(true)]
  [Guid("85C1A997-9245-4b00-93CF-0F4BBF5B3BEE")]
  public interface IHCSProvider
  {
     /// <summary>
     /// <p>Starts the CoreFrame. A successful start will immediately show all log messages that have occurred during the start of CoreFrame.</p>
     /// </summary>
     /// <returns> &#59;true&#59; if CoreFrame was started, &#59;false&#59; if it was running already. </returns>
     bool StartCoreMethod();

     /// <summary>
     /// <p>Closes connections between HCS Provider and Core Manager.</p>
     /// <p>&#160;</p>
     /// <p>&#160;</p>
     /// </summary>
     /// <returns>true if Core was running</returns>
     bool DisconnectMethod();

     /// <summary>
     /// <p>Provides all methods and properties of <b>ICoreManagement</b>.
     /// You can use this component for example to load and unload platform adapters.</p>
     /// </summary>
     /// <returns> &#160; </returns>
     torneTec.HostCoreServer.ICoreManagement CoreManagementMethod();

     /// <summary>
     /// <p>Provides the named core component.</p>
     /// </summary>
     /// <param name="name">The name of the core component.</param>
     /// <returns>A typical component provides the COM interfaces <b>IHCSEventModelProvider</b> and <b>IVariables</b>.</returns>
     torneTec.HostCoreServer.ICoreComponent CoreComponentMethod(string name);

     /// <summary>
     /// <p>Provides platform specific interfaces of <b>IPlatformManager</b>.</p>
     /// </summary>
     /// <returns>An IPlatformManager interface</returns>
     torneTec.HostCoreServer.IPlatformManager PlatformManagerMethod();

     /// <summary>
     /// <p>Initializes connection between ConfigurationDesk and CoreFrame.</p>
     /// <p>This initialization is required to enable ConfigurationDesk to display all log messages that are logged into the local Log Viewer that was logged before any other component was requested.</p>
     /// </summary>
     /// <returns> &#160; </returns>
     void ConnectEarlyMethod();

     /// <summary>
     /// <p>Enables the creation of additional CoreFrame components.</p>
     /// <p>This method has to be called after loading an experiment which is necessary to display experiment specific log messages in the local log viewer.</p>
     /// </summary>
     /// <returns> &#160; </returns>
     void ConnectToOtherComponentsMethod();

     /// <summary>
     /// <p>This method is obsolete and will not be removed due to compatibility and will have no effect. </p>
     /// </summary>
     /// <returns>always returns -1</returns>
     int RegisterMessageFilterMethod();

  }

  /// <summary>
  /// <p>Provides methods to create the CoreFrame and to get its components.
  /// You can use this component to script the CoreFrame's automation interface.
  /// The script language must support COM interop.</p>
  /// </summary>
  /// <example>
  /// <h4><span style="font-family:Verdana;">Examples</span></h4>
  /// <h5><span style="font-family:Verdana;">Example 1: List the version of the CoreFrame</span></h5>
  /// <div class="tablediv">
  /// <table class="dtTABLE" cellspacing="0" border="0" cellpadding="2">
  /// <tbody><tr valign="top">
  /// <th align="left" width="50%">
  /// <p><span style="font-family:Verdana;font-size:xx-small;color:#ffffff;">Visual Basic
  /// </span></p>
  /// </th></tr>
  /// <tr valign="top">
  /// <td width="50%">
  /// <div class="clsMem"><pre>
  /// Dim HCSProvider
  /// Dim CoreManagement
  /// 
  /// Set HCSProvider = CreateObject("torneTec.ConfigurationDesk.HcsProvider")
  /// Set CoreManagement = HCSProvider.CoreManagementMethod
  /// CoreManagement.Version
  /// </pre></div>
  /// </td>
  /// </tr>
  /// </tbody></table>
  /// </div>
  /// <h5><span style="font-family:Verdana;">Example 2: Connect CoreFrame to ConfigurationDesk after a experiment was loaded</span></h5>
  /// <div class="tablediv">
  /// <table class="dtTABLE" cellspacing="0" border="0" cellpadding="2">
  /// <tbody><tr valign="top">
  /// <th align="left" width="50%">
  /// <p><span style="font-family:Verdana;font-size:xx-small;color:#ffffff;">Visual Basic
  /// </span></p>
  /// </th></tr>
  /// <tr valign="top">
  /// <td width="50%">
  /// <div class="clsMem"><pre>
  /// Dim HCSProvider
  /// Dim CoreManagement
  /// 
  /// Set HCSProvider = CreateObject("torneTec.ConfigurationDesk.HcsProvider")
  /// Call HCSProvider.ConnectToOtherComponentsMethod
  /// </pre></div>
  /// </td>
  /// </tr>
  /// </tbody></table>
  /// </div>
  /// </example>
  /// <isClass>true</isClass>
  /// <isClassIsInterface>true</isClassIsInterface>
  [ComVisible(true)]
  [Guid("8CC661D5-D9AB-4425-9B3C-521FAA2785B2")]
  public class HCSProvider : IHCSProvider
  {
    /// <summary>
    /// This identity must match the values each class in Messages sets by hand ("Configuration
    /// Manager", 201, 8), so messages built here and there report the same module.
    /// </summary>
    internal static readonly string ModuleName = "Configuration Manager";

    /// <summary>
    /// Same main module number as the one hard-coded in every message constructor.
    /// </summary>
    internal static readonly int MainModuleNumber = 201;

    /// <summary>
    /// 0x08 is 8, the sub-module number the message classes set.
    /// </summary>
    internal static readonly int SubModuleNumber = 0x08;

    internal static string m_ShowMessagesInLogViewerNGSlotName = "ShowMessagesInLogViewerNGCallback";

    /// <summary>
    /// Non-null means ConnectEarly has run. ConnectEarly returns early on it, and nothing in this
    /// class sets it back to null, so Disconnect does not undo it.
    /// </summary>
    private static ShowMessageInLogViewerNG m_ShowMessagesInLogViewerNG = null;

    /// <summary>
    /// Null until the first CoreManagement access succeeds; Disconnect sets it back to null so the
    /// next access connects again.
    /// </summary>
    private static ICoreManagement m_Core;

    /// <summary>
    /// Created only on Win32NT; stays null elsewhere, and Disconnect unregisters it only when set.
    /// </summary>
    private static IpcClientChannel m_clientChannel;

    private static IpcServerChannel m_serverChannel;

    #region HCSProvider member

    /// <summary>
    /// Provides all methods and properties of <b>ICoreManagement</b>.
    /// </summary>
    protected static ICoreManagement CoreManagement
    {
      // The first access runs the whole start sequence: message handling, channels, then the core
      // object. Later accesses return the cached instance.
      get
      {
        // If the core construction below throws, m_Core stays null and the next access runs this
        // block again.
        if (m_Core == null)
        {
          // First catch all CoreManagement startup exceptions
          ConnectEarly();

          // Uses the class constants so the start messages carry the same module identity as the
          // message classes.
          MessageWrapper msgWrapper = new MessageWrapper(
            HCSProvider.MainModuleNumber,
            HCSProvider.SubModuleNumber,
            ModuleName);
          // The Info_StartingCore context spans channel setup and core construction; the failure
          // message below is submitted inside it.
          using (var context = msgWrapper.CreateContext(new Messages.Info_StartingCore()))
          {
            // The secured named pipes exist on Windows only; elsewhere (Mono's IPC channel is a Unix
            // socket that cannot be secured) no channel is made (and no Windows account read) and the core answers in-process only.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
            // Pass the current process identity to the setting of the named pipe communication.
            // The interprocess channel communication uses named pipes.
            // Only the account of the current process is authorized to connect to the named pipe
            var props = new System.Collections.Generic.Dictionary<string, string>();
            // Name of the named pipe the server channel listens on.
            props["portName"] = "torneTecHcsProvider";
            // The pipe setting takes an account name, so the user SID is translated to an
            // NTAccount; Translate throws IdentityNotMappedException if the SID cannot be mapped.
            NTAccount name;
            // The identity handle is disposed once the name is read; only the string is kept.
            using (var identity = WindowsIdentity.GetCurrent())
            {
              name = (NTAccount)identity.User.Translate(typeof(NTAccount));
            }
            // Only the current user's account may open the pipe, not a group.
            props["authorizedGroup"] = name.Value;
            // The server may identify callers but not act as them.
            props["impersonationLevel"] = "Identify";
            // Channel names must be unique within ChannelServices; registering a second channel
            // under this name throws, so it must differ from the client channel's name.
            props["name"] = "Server{09FCD385-52F0-434c-A9F8-FC6E8614AAC8}";
            // Full lets the core pass object references such as the ShowMessageInLogViewerNG
            // callback back over the channel; at Low, deserializing those references is refused.
            var binaryServerProvider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
            binaryServerProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

            // Server channel is needed to receive callbacks from the CoreFrame
            m_serverChannel = new IpcServerChannel(props, binaryServerProvider);

            // Client channel is neede to sent messages and commands to the CoreFrame
            m_clientChannel = new IpcClientChannel(
              new System.Collections.Generic.Dictionary<string, string>()
              {
            {"impersonationLevel", "Identify"},
            {"name", "Client{08B0FAA9-E67B-4978-B19B-163FADDF7AC8}"}
              },
              null);
            }

            // Take care not to double-register channels, since this will crash the client application.
            if (m_serverChannel != null && m_clientChannel != null)
            {
              // Register the server channel
              ChannelServices.RegisterChannel(m_serverChannel, true);
              // Register the client channel
              ChannelServices.RegisterChannel(m_clientChannel, true);
            }

            // start or attach to CoreFrame
            // Calling this method will start the CoreFrame, if not started manually before.
            // Use the running process or a new started CoreFrame.
            try
            {
              // This may start CoreFrame or attach to a running one.
              m_Core = new torneTec.HostCoreServer.CoreManagement();
            }
            catch
            {
              // The fatal message is submitted before rethrowing so the failure reaches the log
              // even if the caller swallows the exception. The bare throw keeps the original
              // stack.
              msgWrapper.Submit(new Messages.Error_StartingCoreFailed());
              throw;
            }
          }
        }

        return m_Core;
      }
    }
    #endregion HCSProvider member

    /// <summary>
    /// True, if CoreFrame was already started, false, otherwise.
    /// </summary>
    protected static bool CoreStarted
    {
      // Reflects only whether this process holds a core reference, not whether a CoreFrame process
      // is running.
      get { return m_Core != null; }
    }

    /// <summary>
    /// Returns a process only when exactly one running CoreFrame.exe has the message handler
    /// library loaded; zero or several matches give null.
    /// </summary>
    private static System.Diagnostics.Process FindHostCoreServerProcess()
    {
      // Gets the currently running CoreFrame process
      System.Diagnostics.Process[] processlist = System.Diagnostics.Process.GetProcessesByName("CoreFrame");

      List<System.Diagnostics.Process> processes = new List<System.Diagnostics.Process>();
      foreach (System.Diagnostics.Process process in processlist)
      {
        if (!process.HasExited)
        {
          // First check the module name to exclude processes like crashes (CoreFrame.exe.exe)
          if (process.MainModule.ModuleName == "CoreFrame.exe")
          {
            foreach (System.Diagnostics.ProcessModule module in process.Modules)
            {
              // Search for a loaded library, that contains the Message Handler in order to
              // exclude CoreFrame instances started by other application than ConfigDesk.
              // Only ConfigDesk loads the Message Handler lib.
              if (module.ModuleName == "torneTec.Common.MessageHandler.dll")
              {
                processes.Add(process);
                break;
              }
            }
          }
        }
      }

      // Two or more candidates count as ambiguous and yield null rather than a guess.
      if (processes.Count == 1)
      {
        return processes[0];
      }
      else
      {
        return null;
      }
    }

    #region IHCSProvider Members
    /// <summary>
    /// Provides the named core component.
    /// </summary>
    /// <param name="name">The name of the core component.</param>
    /// <returns>A typical component provides the COM interfaces <b>IHCSEventModelProvider</b> and <b>IVariables</b>.</returns>
    public static torneTec.HostCoreServer.ICoreComponent CoreComponent(string name)
    {
      // Goes through CoreManagement, so asking for a component can start the core.
      return CoreManagement.Components.Item(name);
    }
    /// <summary>
    /// Provides platform specific interfaces of <b>IPlatformManager</b>.
    /// </summary>
    /// <returns></returns>
    public static IPlatformManager PlatformManager()
    {
      // "as" gives null, not an exception, when the component does not implement IPlatformManager.
      return CoreComponent("HardwarePeripheryManager") as IPlatformManager;
    }
    #endregion IHCSProvider Members

    #region Hidden methods - for internal use only!

    /// <summary>
    /// The handler is static, so the subscription holds no reference to this instance.
    /// </summary>
    public HCSProvider()
    {
      LicenseHelper.LicenseMessage += new EventHandler<LicenseMessageEventArgs>(LicenseHelper_LicenseMessage);
    }

    /// <summary>
    /// Only NoLicenseDefined produces the warning with the menu text. Every other request,
    /// including values not listed, falls to the common license error.
    /// </summary>
    private static void LicenseHelper_LicenseMessage(object sender, LicenseMessageEventArgs e)
    {
      MessageWrapper msgWrapper = new MessageWrapper();
      msgWrapper.Initialize(HCSProvider.MainModuleNumber, HCSProvider.SubModuleNumber, ModuleName);
      switch (e.RequestedMessage)
      {
        case LicenseMessageRequest.NoLicenseDefinedMessageRequest:
          msgWrapper.Submit(new Messages.Warning_NoLicenseDefinedForThisAction(e.MenuText));
          break;
        case LicenseMessageRequest.NoLicenseMessageRequest:
        case LicenseMessageRequest.NoEvalLicenseMessageRequest:
        case LicenseMessageRequest.InvalidLicenseMessageRequest:
        case LicenseMessageRequest.EvalLicenseExpiredMessageRequest:
        case LicenseMessageRequest.LicenseErrorMessageRequest:
        default:
          msgWrapper.Submit(new Messages.Error_CommonLicenseErrorMessage());
          break;
      }
    }

    /// <summary>
    /// Starts the HostCoreServer CoreFrame
    /// </summary>
    public static bool StartCore()
    {
      // Must be read before touching CoreManagement, whose getter sets m_Core. Read afterwards it
      // would always be true. First call: false → returns true; later calls: true → returns false.
      bool wasStarted = CoreStarted;
      ICoreManagement coremgt = CoreManagement;
      return !wasStarted;
    }
    /// <summary>
    /// Starts the HostCoreServer CoreFrame
    /// </summary>
    /// <returns>
    /// true if CoreFrame was started, false if it was running already.
    /// </returns>
    [ComVisible(true)]
    public bool StartCoreMethod()
    {
      return StartCore();
    }

    /// <summary>
    /// Closes connections between HCS Provider and Core Manager.
    /// </summary>
    /// <returns>true if Core was running</returns>
    public static bool Disconnect()
    {
      // A fresh delegate removes the earlier one because delegates to the same static method
      // compare equal.
      LicenseHelper.LicenseMessage -= new EventHandler<LicenseMessageEventArgs>(LicenseHelper_LicenseMessage);
      LicenseHelper.Dispose();
      // Captured before m_Core is cleared below, so it reports whether a core was held at the time
      // of the call.
      bool result = CoreStarted;
      // Unregistering, then clearing the fields, lets the next CoreManagement access create and
      // register new channels.
      if (m_clientChannel != null)
        ChannelServices.UnregisterChannel(m_clientChannel);
      if (m_serverChannel != null)
        ChannelServices.UnregisterChannel(m_serverChannel);
      m_clientChannel = null;
      m_serverChannel = null;
      // Only drops the reference; nothing here ends the CoreFrame process.
      m_Core = null;

      // The report file is RuntimeReport.txt in the application's startup folder.
      DSPerformanceTimer.GenerateReport(Application.StartupPath + "\\RuntimeReport.txt");
      DSPerformanceTimer.Terminate();
      return (result);
    }
    /// <summary>
    /// <p>Closes connections between HCS Provider and Core Manager.</p>
    /// <p>&#160;</p>
    /// <p>&#160;</p>
    /// </summary>
    /// <returns>true if Core was running</returns>
    public bool DisconnectMethod()
    {
      return Disconnect();
    }

    /// <summary>
    /// Provides all methods and properties of <b>ICoreManagement</b>.
    /// </summary>
    /// <return>An ICoreManagement interface</return>
    public torneTec.HostCoreServer.ICoreManagement CoreManagementMethod()
    {
      return CoreManagement;
    }

    public torneTec.HostCoreServer.ICoreComponent CoreComponentMethod(string name)
    {
      return CoreComponent(name);
    }


    /// <summary>
    /// Provides platform specific interfaces of <b>IPlatformManager</b>.
    /// </summary>
    /// <return>An IPlatformManager interface</return>
    public torneTec.HostCoreServer.IPlatformManager PlatformManagerMethod()
    {
      return PlatformManager();
    }

    /// <summary>
    /// Initializes connection between ConfigurationDesk and CoreFrame.
    /// </summary>
    /// <returns></returns>
    public static void ConnectEarly()
    {
      // Makes the method idempotent. The field is assigned before Init.Apply, so if Apply throws,
      // later calls still return here without retrying it.
      if (m_ShowMessagesInLogViewerNG != null)
      {
        return;
      }
      // Establish ConfigurationDesk message handling

      // create instance of the local message viewer
      // The local message view will only show its messages after output has been enabled
      m_ShowMessagesInLogViewerNG = new ShowMessageInLogViewerNG();

      Init.Apply();
    }
    /// <summary>
    /// Initializes connection between ConfigurationDesk and CoreFrame.
    /// </summary>
    /// <returns> &#160; </returns>
    public void ConnectEarlyMethod()
    {
      HCSProvider.ConnectEarly();
    }



    /// <summary>
    /// Allows creation of additional CoreFrame components.
    /// </summary>
    /// <returns></returns>
    public static void ConnectToOtherComponents()
    {
      // Guarantees the viewer exists before CanShow is set, so callers need not call ConnectEarly
      // first.
      if (m_ShowMessagesInLogViewerNG == null)
        ConnectEarly();

      // Setting true flushes every message cached since ConnectEarly.
      m_ShowMessagesInLogViewerNG.CanShow = true;
    }
    /// <summary>
    /// Enables the creation of additional CoreFrame components.
    /// </summary>
    /// <returns> &#160; </returns>
    public void ConnectToOtherComponentsMethod()
    {
      ConnectToOtherComponents();
    }

    /// <summary>
    /// This method is obsolete and will not be removed due to compatibility and will have no effect. 
    /// </summary>
    /// <returns>always returns -1</returns>
    public static int RegisterMessageFilter()
    {
      // Kept so existing scripts still bind to the method.
      return -1; // for compatibility no message filter will be registered here, it is obsolete
    }

    /// <summary>
    /// This method is obsolete and will not be removed due to compatibility and will have no effect. 
    /// </summary>
    /// <returns>always returns -1</returns>
    public int RegisterMessageFilterMethod()
    {
      return RegisterMessageFilter();
    }
    #endregion Hidden methods - for internal use only!
  }

  /// <summary>
  /// Message viewer that sends the messages to ConfigurationDesk.
  /// </summary>
  public class ShowMessageInLogViewerNG : MarshalByRefObject, IShowMessage, System.Runtime.Remoting.Messaging.ILogicalThreadAffinative
  {
    #region ILease embedded definition

    /// <summary>
    /// Obtains a lifetime service object to control the lifetime policy for this instance.
    /// </summary>
    /// <returns></returns>
    public override System.Object InitializeLifetimeService()
    {
      // The lease must be changed before it leaves the Initial state; setting InitialLeaseTime
      // afterwards throws.
      System.Runtime.Remoting.Lifetime.ILease lease =
      (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();

      if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
      {
        // A zero initial lease time means the lease never expires, so the remoting lease manager
        // never disconnects this callback object while the core holds it.
        lease.InitialLeaseTime = System.TimeSpan.Zero;
      }
      return lease;
    }
    #endregion

    /// <summary>
    /// Holds messages that arrive while CanShow is false; Show adds to it under a lock on the list
    /// itself.
    /// </summary>
    private List<IMessage> m_Messages;

    private bool m_CanShow;

    /// <summary>
    /// Determines when to output messages
    /// </summary>
    public bool CanShow
    {
      // Only true triggers a flush, and the flushed messages are removed. Setting false just makes
      // later messages cache again; setting true twice flushes an empty list the second time.
      set
      {
        m_CanShow = value;
        if (value)
        {
          // show all cached messages and delete them from the cache
          foreach (IMessage message in m_Messages)
          {
            DoShow(message);
          }
          m_Messages.Clear();
        }
      }
      get { return m_CanShow; }
    }

    /// <summary>
    /// Instantiate a new ShowMessageInLogViewerNG
    /// </summary>
    public ShowMessageInLogViewerNG()
    {
      // Starts hidden, so everything logged before ConnectToOtherComponents is buffered, not lost.
      m_CanShow = false;
      m_Messages = new List<torneTec.Common.MessageHandler.IMessage>();
    }

    /// <summary>
    /// Do the effective call after determining that it is allowed to output messages
    /// </summary>
    public static void DoShow(IMessage msg)
    {
    }

    /// <summary>
    /// Use this to show a message that either is cached or shown directly
    /// </summary>
    public void Show(IMessage msg)
    {
      if (CanShow)
      {
        DoShow(msg);
      }
      else
      {
        lock (m_Messages)
        {
          m_Messages.Add(msg);
        }
      }
    }

    /// <summary>
    /// ComMessageWrapper calls this
    /// </summary>
    /// <param name="obj"></param>
    public void Show(object obj)
    {
      // An argument that is not an IMessage becomes null and is passed on, or cached, as null.
      IMessage msg = obj as IMessage;
      Show(msg);
    }
  }

  internal class CallUnmanagedCode
  {
    [DllImport("CppHcsProviderU.dll", EntryPoint = "DsNHCSProvider_DisplayMessage")]
    public static extern void DsNHCSProvider_DisplayMessage(IComMessage msg);
  }

  /// <summary>
  /// WaitForShutDownForm displays a small exemplary dialog box that tells the user
  /// to wait while ConfigurationDesk is shutting down and closing all modules.
  /// </summary>
  public class WaitForShutDownForm : Form
  {
    /// <summary>
    /// Exemplary shut down form used by ConfigurationDesk.
    /// </summary>
    public WaitForShutDownForm()
    {
      // Runs after InitializeComponent so the resource text and window settings replace the
      // designer values.
      InitializeComponent();
      ShutDownLabel.Text = torneTec.ConfigurationDesk.HcsProvider.Properties.Resources.WaitForShutDownMessage;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      // Without a control box the user cannot close the dialog while shutdown is in progress.
      this.ControlBox = false;
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;


    /// <summary>
    /// Designer-generated layout; the label text set here is replaced by the resource string in the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ShutDownLabel = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // ShutDownLabel
      // 
      this.ShutDownLabel.AutoSize = true;
      this.ShutDownLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ShutDownLabel.Location = new System.Drawing.Point(50, 19);
      this.ShutDownLabel.Name = "ShutDownLabel";
      this.ShutDownLabel.Size = new System.Drawing.Size(257, 13);
      this.ShutDownLabel.TabIndex = 0;
      this.ShutDownLabel.Text = "Please wait while ConfigurationDesk is shutting down";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Image = ((System.Drawing.Image)(torneTec.ConfigurationDesk.HcsProvider.Properties.Resources.CfgDesk));
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.MinimumSize = new System.Drawing.Size(32, 32);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(32, 32);
      this.label1.TabIndex = 1;
      // 
      // WaitForShutDownForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(337, 51);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.ShutDownLabel);
      this.Name = "WaitForShutDownForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ConfigurationDesk Shut Down";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
    private System.Windows.Forms.Label ShutDownLabel;
    private System.Windows.Forms.Label label1;
  }
}
