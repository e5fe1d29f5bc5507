/*
 * Checks that an application created in a project can write its configuration file, import it
 * again and survive saving and reopening the project, and that importing a missing file or
 * exporting to an empty path fails. CreateProject builds a project on a new core, and a Collector
 * installed through MessageWrapper records the messages that the application reports. The first
 * test writes into a unique temporary folder that it deletes afterwards; the second never creates
 * its folder and checks that it still does not exist at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Hcs.CoreFrame;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame;
using torneTec.HostCoreServer.ApplicationFrame.CoreApplicationManagement.Messages;
using Xunit;

namespace Security.Tests
{
    public class Part024Tests
    {
        /// <summary>
        /// Keeps every IMessage shown under a lock; displays of plain objects are dropped.
        /// </summary>
        private sealed class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { lock (Messages) Messages.Add(msg); }
            public void Show(object obj) { }
        }

        /// <summary>
        /// A new CoreManagement per call, so each test gets its own project manager.
        /// </summary>
        private static ICoreProject CreateProject(string name, string folder)
        {
            ICoreManagement core = new CoreManagement();
            return ((ICoreProjectManager)core.Components.Item("CoreProjectManagement")).Projects.Create(name, folder);
        }

        [Fact]
        public void ApplicationOfAProjectStoresItsConfigurationInThePackageAndGetsItBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Part024-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Collector collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            try
            {
                ICoreProject project = CreateProject("P", folder);
                ICoreApplication application = project.Applications.Create("A", "PSSC");
                // Looking the application up by name returns the very instance Create gave back.
                Assert.Same(application, project.Applications.Item("A"));
                // the system configuration comes from torneTec.Hcs.SystemConfiguration.dll; where it is
                // missing, the application reports it and goes on without one
                Assert.True(application.SystemConfigurationComp != null
                    || collector.Messages.Exists(m => m is COREAPPLMANAGEMENT_E_CREATEAPPL && (string)m.Parameters[0] == "SystemConfiguration"));
                // Unlike the system configuration, the data storage manager has to be created
                // without an error message.
                Assert.DoesNotContain(collector.Messages, m => m is COREAPPLMANAGEMENT_E_CREATEAPPL && (string)m.Parameters[0] == "DataStorageManager");

                // Both directories point at the temporary folder, so Save writes A.cfg there.
                application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION, folder);
                application.SetApplicationAbsDirPath(EApplicationDirTypes.APPLICATION_CONFIGURATIONROOT, folder);
                application.ConfigurationFileName = "A.cfg";
                Assert.True(((ISerializeApplication)application).Save());
                string stored = Path.Combine(folder, "A.cfg");
                XmlDocument document = new XmlDocument();
                // The saved file must be XML whose root element is Application, named after the
                // application.
                document.Load(stored);
                Assert.Equal("Application", document.DocumentElement.Name);
                Assert.Equal("A", document.DocumentElement.GetAttribute("Name"));
                Assert.True(((ISerializeApplication)application).ImportConfiguration(stored));

                // the project keeps its application across save and reopen
                string projectFile = Path.Combine(folder, "P.xml");
                project.Save(projectFile);
                // A new CoreProjectsClass reads the project back from its file alone.
                ICoreProject reopened = new CoreProjectsClass().Open(projectFile);
                Assert.Equal(1, reopened.Applications.Count);
                ICoreApplication opened = reopened.Applications.Item("A");
                Assert.True(((ISerializeApplication)opened).ImportConfiguration(stored));
            }
            finally
            {
                MessageWrapper.RemoveDisplay(collector);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConfigurationImportOfAMissingFileAndExportToNoPathFail()
        {
            // The folder is never created; the test checks at the end that nothing created it
            // either.
            string folder = Path.Combine(Path.GetTempPath(), "Part024-" + Guid.NewGuid().ToString("N"));
            Collector collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            try
            {
                ISerializeApplication application = (ISerializeApplication)CreateProject("P", folder).Applications.Create("A", "PSSC");
                // A missing file yields false and reports
                // COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION.
                Assert.False(application.ImportConfiguration(Path.Combine(folder, "none.cfg")));
                Assert.Contains(collector.Messages, m => m is COREAPPLMANAGEMENT_E_LOADINGCONFIGURATION);
                // An empty export path fails too.
                Assert.False(application.ExportConfiguration(""));
                Assert.False(Directory.Exists(folder));
            }
            finally
            {
                MessageWrapper.RemoveDisplay(collector);
            }
        }
    }
}
