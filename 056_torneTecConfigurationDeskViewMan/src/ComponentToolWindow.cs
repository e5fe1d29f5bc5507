using System;
using System.Windows.Forms;
using torneTec.Common.Foundation.GUIDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.FrameComponent;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <seealso cref="torneTec.Common.FrameComponent.IToolWindow" />
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public class ComponentToolWindow : UserControl, IToolWindow
    {
        private Guid _guid;
        private Control _control;
        private ViewManager _manager;
        private System.Drawing.Bitmap _icon;

        private string _caption = String.Empty;
        private string _tooltip = String.Empty;

        public ComponentToolWindow()
        {
            WindowSite = null;
            InitializeComponent();
        }

		public ComponentToolWindow(string caption, Guid guid, Control control, System.Drawing.Bitmap icon, ViewManager manager = null)
        {
            WindowSite = null;

            _caption = caption;
            _tooltip = caption;
            _guid = guid;
            _control = control;
            _icon = icon;
		    _manager = manager;

            InitializeComponent();

            VoidFunctor activateToolWindow = new VoidFunctor(Activate);
            VoidFunctor<string, string> setWindowCaption = delegate(string newcaption, string newtooltip)
            {
                _caption = newcaption;
                WindowSite.Caption = newcaption;
                _tooltip = newtooltip;
                WindowSite.WorkbookTab.Tooltip = newtooltip;
            };

            AdditionalControlData.SetAdditionalData(control, "ActivateToolWindow", activateToolWindow);
            AdditionalControlData.SetAdditionalData(control, "SetWindowCaption", setWindowCaption);
        }

        private void Activate()
        {
        }

        public Guid Guid
        {
            get
            {
                return _guid;
            }
        }

        public bool IsCovered
        {
            get
            {
                return WindowSite == null ? false : WindowSite.IsCovered;
            }
        }

        private IToolWindowSite WindowSite
        {
            get;
            set;
        }

        public void SetSite(IToolWindowSite site)
        {
            WindowSite = site;

            WindowSite.Activated += OnToolWindowActivated;
            WindowSite.Deactivating += OnToolWindowDeactivating;
            WindowSite.Destroying += OnToolWindowDestroying;

            site.Caption = _caption;
            site.Bitmap = _icon;

            _keyboardContext = site.CreateKeyboardContext("ConfigurationManager");
        }

        private void OnToolWindowDestroying(object sender, EventArgs e)
        {
            WindowSite.Activated -= OnToolWindowActivated;
            WindowSite.Deactivating -= OnToolWindowDeactivating;
            WindowSite.Destroying -= OnToolWindowDestroying;
        }

        private void OnToolWindowDeactivating(object sender, EventArgs e)
        {
        }

        private void OnToolWindowActivated(object sender, EventArgs e)
        {
		}

        public torneTec.Common.FrameComponent.FrameCommandBindings Commands
        {
            get
            {
                return null;
            }
        }

        public IKeyboardContext KeyboardContext
        {
            get
            {
                return _keyboardContext;
            }
        }

        #region IWindow Members

        private torneTec.Common.FrameComponent.IKeyboardContext _keyboardContext;

        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;

            if (_control != null)
            {
                this.Controls.Add(_control);
                _control.Parent = this;
                _control.Dock = DockStyle.Fill;
            }
        }
    }
}

namespace torneTec.ConfigurationDesk.ViewManager
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FrameUIElementsResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FrameUIElementsResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.ConfigurationDesk.ViewManager.FrameUIElementsResources", typeof(FrameUIElementsResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ShowMessageCommandCaption
        {
            get
            {
                return ResourceManager.GetString("ShowMessageCommandCaption", resourceCulture);
            }
        }

        internal static string ShowMessageCommandCategory
        {
            get
            {
                return ResourceManager.GetString("ShowMessageCommandCategory", resourceCulture);
            }
        }

        internal static string ShowMessageCommandDescription
        {
            get
            {
                return ResourceManager.GetString("ShowMessageCommandDescription", resourceCulture);
            }
        }

        internal static string ShowMessageCommandTooltip
        {
            get
            {
                return ResourceManager.GetString("ShowMessageCommandTooltip", resourceCulture);
            }
        }

        internal static string ShowStartPageCommandCaption
        {
            get
            {
                return ResourceManager.GetString("ShowStartPageCommandCaption", resourceCulture);
            }
        }

        internal static string ShowStartPageCommandCategory
        {
            get
            {
                return ResourceManager.GetString("ShowStartPageCommandCategory", resourceCulture);
            }
        }

        internal static string ShowStartPageCommandDescription
        {
            get
            {
                return ResourceManager.GetString("ShowStartPageCommandDescription", resourceCulture);
            }
        }

        internal static string ShowStartPageCommandTooltip
        {
            get
            {
                return ResourceManager.GetString("ShowStartPageCommandTooltip", resourceCulture);
            }
        }
    }
}
