// Stand-in for the frame host program (the outside XDesk frame): the application object its
// components reach through their site (name, version, status bar, application variables, view
// sets, File commands and recent files) and its ribbon, which holds the components' backstage pages.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.FrameComponent;

namespace torneTec.XDeskFrameLib2
{
    public partial class XDeskFrame
    {
        private readonly FrameApplication application = new FrameApplication();

        public IApplication Application { get { return application; } }

        /// <summary>The application variables the components set (status bar panes).</summary>
        public IDictionary<string, string> ApplicationVariables { get { return application.Variables; } }

        private sealed class FrameApplication : IApplication, IStatusBar, IApplicationVariables, IRibbon, IDocumentCommands, IViewSets
        {
            internal readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
            internal Func<int, IFrameCommand> Commands;

            public void SetIcon(int commandId, System.Drawing.Bitmap bitmap)
            {
                Commands(commandId).Bitmap = bitmap;
            }
            private readonly List<string> recentFiles = new List<string>();

            public string Name { get { return "XDesk frame (stand-in)"; } }
            public string Version { get { return typeof(XDeskFrame).Assembly.GetName().Version.ToString(); } }
            public IStatusBar StatusBar { get { return this; } }
            public IViewSets ViewSets { get { return this; } }
            public IApplicationVariables ApplicationVariables { get { return this; } }
            public IRibbon Ribbon { get { return this; } }
            public IDocumentCommands DocumentCommands { get { return this; } }
            public string Text { get; set; }
            public bool Exists { get { return true; } }
            public int MaximalNumberOfRecentFiles { get; set; } = 4;
            public string[] RecentFiles { get { return recentFiles.Take(MaximalNumberOfRecentFiles).ToArray(); } }

            public event EventHandler<EventArgs> RecentFilesChanged;
            public event EventHandler<ActiveViewSetChangedEventArgs> ActiveViewSetStateChange;

            public void SetValue(string name, string value)
            {
                Variables[name] = value;
            }

            public string GetValue(string name)
            {
                string value;
                return Variables.TryGetValue(name, out value) ? value : null;
            }

            /// <summary>File/Open: the stand-in has no file dialog, nothing is chosen.</summary>
            public void Open()
            {
            }
        }
    }
}
