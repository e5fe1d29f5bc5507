// Stand-in for the frame host's project manager service (the IDSProjectManager of the outside
// frame program): serves the core's projects (043's ICoreProjects) to the frame components, keeps
// the list of recently used projects and tells the components of changes through connection
// points. The stand-in frame has no dialogs: what a dialog would ask (a project file, a new
// project's name) comes from AskProjectFile / AskNewProject, set by whoever plays the user.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using torneTec.Common.DataTypes;
using torneTec.HostCoreServer;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.XDeskFrameLib2
{
    public partial class FrameProjectManager : IDSProjectManager6, IDSPEProperties5, IConnectionPointContainer
    {
        private readonly ICoreProjects projects;
        private readonly string rootDir;
        private readonly List<string[]> recent = new List<string[]>();
        private readonly Dictionary<Guid, Sinks> points = new Dictionary<Guid, Sinks>();
        private Project active;
        private IStrings rootDirs;

        public FrameProjectManager(ICoreProjects projects, string rootDir)
        {
            this.projects = projects;
            this.rootDir = rootDir;
            RecentExperimentListSize = 4;
            points.Add(typeof(IDSRecentListEvents).GUID, new Sinks());
            points.Add(typeof(IDSProjectManagerEvents).GUID, new Sinks());
        }

        /// <summary>The project file the user chooses in the Open dialog; null: cancelled.</summary>
        public Func<string> AskProjectFile { get; set; }

        /// <summary>The name of the new project the user enters; null: cancelled.</summary>
        public Func<string> AskNewProject { get; set; }

        public int RecentExperimentListSize { get; set; }
        public IStrings RecentExperiments { get { return new Strings(recent.Select(r => r[0])); } }
        public IStrings RecentExperimentsSavedDates { get { return new Strings(recent.Select(r => r[1])); } }
        public IStrings RecentExperimentsOpenDates { get { return new Strings(recent.Select(r => r[2])); } }
        public IStrings ProjectRootDirs { get { return rootDirs ?? new Strings(new[] { rootDir }); } set { rootDirs = value; } }

        public IDSProject GetActiveProject()
        {
            return active;
        }

        /// <summary>Opens the project file, makes it the active project and puts it first in the recent list.</summary>
        public IDSProject Open(string file)
        {
            CloseActive();
            active = new Project(projects.Open(file), file);
            Remember(file, File.GetLastWriteTime(file));
            Finished(UpdateReason.updOpen);
            return active;
        }

        public void LoadRecentProjectWithActiveItem(int Index)
        {
            Open(recent[Index][0]);
        }

        public void RemoveFromRecentExperimentList(int Index)
        {
            recent.RemoveAt(Index);
            RecentListChanged();
        }

        public void LoadProjectAndExperimentInteractive()
        {
            string file = AskProjectFile?.Invoke();
            if (file != null)
            {
                Open(file);
            }
        }

        public void NewProjectAndExperimentInteractive()
        {
            string name = AskNewProject?.Invoke();
            if (name != null)
            {
                CloseActive();
                string file = Path.Combine(rootDir, name, name + ".xml");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                active = new Project(projects.Create(name, Path.GetDirectoryName(file)), file);
                active.Core.Save(file);
                Remember(file, DateTime.Now);
                Finished(UpdateReason.updOpen);
            }
        }

        public void SaveProjectInteractive()
        {
            active.Core.Save(active.FullPath);
            Remember(active.FullPath, DateTime.Now);
            Each<IDSProjectManagerEvents>(s => s.ProjectUpdated(active, UpdateReason.updSave));
        }

        public void CloseProjectInteractive()
        {
            CloseActive();
        }

        /// <summary>Exports the active project: saves a copy into the file the user chooses.</summary>
        public void ExportExperimentInteractive()
        {
            string file = AskProjectFile?.Invoke();
            if (file != null)
            {
                active.Core.Save(file);
            }
        }

        public void LoadProjectAndExperimentFromBackupInteractive() { throw NotServed(); }
        public void ManageProjectsInteractive() { throw NotServed(); }
        public void ImportExperimentInteractive() { throw NotServed(); }
        public void SaveProjectAsInteractive() { throw NotServed(); }
        public void BackupProjectInteractive() { throw NotServed(); }

        public int CanExecuteLoadProjectAndExperiment() { return 1; }
        public int CanExecuteNewProjectAndExperiment() { return 1; }
        public int CanExecuteImportExperiment() { return 0; }
        public int CanExecuteSaveProject() { return active != null ? 1 : 0; }
        public int CanExecuteExportExperiment() { return active != null ? 1 : 0; }
        public int CanExecuteLoadProjectAndExperimentFromBackup() { return 0; }
        public int CanExecuteManageProjects() { return 0; }
        public int CanExecuteBackupProject() { return 0; }
        public int CanExecuteSaveProjectAs() { return 0; }

        /// <summary>
        /// A COM connection point container hands out an enumerator of its connection points here;
        /// this stub throws E_NOTIMPL instead, so a caller can reach a point only by asking for its
        /// interface id with FindConnectionPoint.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw NotServed();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            Sinks sinks;
            if (!points.TryGetValue(riid, out sinks))
            {
                throw new COMException("No such connection point", unchecked((int)0x80040200));
            }
            ppCP = sinks;
        }

        internal static COMException NotServed()
        {
            return new COMException("Not served by the stand-in frame", unchecked((int)0x80004001));
        }

        private void CloseActive()
        {
            if (active != null)
            {
                projects.Remove(active.Name);
                Each<IDSProjectManagerEvents>(s => s.ProjectUpdated(active, UpdateReason.updClose));
                active = null;
            }
        }

        private void Remember(string file, DateTime saved)
        {
            recent.RemoveAll(r => string.Equals(r[0], file, StringComparison.OrdinalIgnoreCase));
            recent.Insert(0, new[] { file, saved.ToString(CultureInfo.CurrentCulture), DateTime.Now.ToString(CultureInfo.CurrentCulture) });
            RecentListChanged();
        }

        private void RecentListChanged()
        {
            foreach (IDSRecentListEvents sink in points[typeof(IDSRecentListEvents).GUID].All.OfType<IDSRecentListEvents>())
            {
                sink.RecentListChanged();
            }
        }

        private void Finished(UpdateReason reason)
        {
            Each<IDSProjectManagerEvents>(s => s.ProjectUpdated(active, reason));
            foreach (IDSProjectManagerEvents2 sink in points[typeof(IDSProjectManagerEvents).GUID].All.OfType<IDSProjectManagerEvents2>())
            {
                sink.ProjectActionFinished(active, reason, 1);
            }
        }

        private void Each<T>(Action<T> call)
        {
            foreach (T sink in points[typeof(IDSProjectManagerEvents).GUID].All.OfType<T>())
            {
                call(sink);
            }
        }

        private sealed partial class Project : IDSProject2
        {
            internal Project(ICoreProject core, string file)
            {
                Core = core;
                FullPath = file;
            }

            internal ICoreProject Core { get; private set; }
            public string Name { get { return Core != null ? Core.Name : Path.GetFileNameWithoutExtension(FullPath); } set { throw NotServed(); } }
            public string FullPath { get; private set; }
        }

        private sealed class Strings : IStrings
        {
            private readonly string[] items;

            internal Strings(IEnumerable<string> items)
            {
                this.items = items.ToArray();
            }

            public int Count { get { return items.Length; } }

            public string Item(int index)
            {
                return items[index];
            }

            public int Find(string value)
            {
                return Array.IndexOf(items, value);
            }

            public IEnumerator GetEnumerator()
            {
                return items.GetEnumerator();
            }
        }

        /// <summary>A connection point: the sinks advised to it, each by its cookie.</summary>
        private sealed class Sinks : IConnectionPoint
        {
            private readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
            private int next = 1;

            internal IEnumerable<object> All { get { return sinks.Values.ToArray(); } }

            /// <summary>
            /// A COM connection point queries the sink for its outgoing interface and refuses one
            /// that lacks it; this stub stores any object, and a sink without the event interface
            /// is skipped later, when events are raised by type with OfType.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = next++;
                sinks.Add(pdwCookie, pUnkSink);
            }

            /// <summary>
            /// In COM, a cookie that names no connection gives CONNECT_E_NOCONNECTION; this stub
            /// ignores an unknown cookie.
            /// </summary>
            public void Unadvise(int dwCookie)
            {
                sinks.Remove(dwCookie);
            }

            /// <summary>
            /// In COM these give the id of the outgoing interface, the owning container and an
            /// enumerator of the connections; here each one throws E_NOTIMPL instead.
            /// </summary>
            public void GetConnectionInterface(out Guid pIID) { throw NotServed(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw NotServed(); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw NotServed(); }
        }
    }
}
