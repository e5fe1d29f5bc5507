/*
 * Saves and restores the licence files of all installation sets as backup folders under the
 * program data folder. Each folder is named by its creation time stamp, which then serves as the
 * backup's id for Restore and Delete. Create copies the files and writes Backup.xml, which maps
 * each copy to its source path. ReadBackups lists the folders that hold that file, and Restore
 * copies every listed copy back over its source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.SessionManagerGUI.UserMessages;
using torneTec.SessionManagerGUI.Utils;
using torneTec.SessionManagerInterfaces;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    /// <summary>
    /// Licence configuration backups ("baselines"): copies of every licence file of every
    /// installation set in LicenseBackups\&lt;time stamp&gt; under the program data folder, with
    /// Backup.xml naming where each copy came from.
    /// </summary>
    internal class LicenseBackupManager
    {
        private static LicenseBackupManager instance;

        internal static LicenseBackupManager Instance
        {
            // Created on first use. The class keeps no state of its own, so the instance only
            // groups the operations.
            get { return instance ?? (instance = new LicenseBackupManager()); }
        }

        private static string Folder
        {
            get { return Path.Combine(SessionManager.Constants.ProgramDataTornetecFolder, "LicenseBackups"); }
        }

        internal string Create(ISessionManager sessionManager, string annotation, string toolAnnotation)
        {
            // The sortable format with milliseconds gives folder names that order by time and
            // rarely collide.
            string timeStamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff");
            try
            {
                string folder = Directory.CreateDirectory(Path.Combine(Folder, timeStamp)).FullName;
                var files = sessionManager.InstallationSets.SelectMany(s => s.LicenseFilePaths).ToList();
                for (int i = 0; i < files.Count; i++)
                {
                    // Copies are numbered in list order, so files a and b become 0.lic and 1.lic.
                    // Without the overwrite flag, a copy fails if its target already exists.
                    File.Copy(files[i], Path.Combine(folder, i + ".lic"));
                }
                // XAttribute rejects a null value, so a null annotation ends up in the catch
                // below.
                new XElement("Backup", new XAttribute("Annotation", annotation), new XAttribute("ToolAnnotation", toolAnnotation),
                    files.Select((f, i) => new XElement("File", new XAttribute("Source", f), new XAttribute("Copy", i + ".lic")))).Save(Path.Combine(folder, "Backup.xml"));
                return timeStamp;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Creating the license configuration backup failed.", ex, true);
                // An empty string tells the caller that no backup was made.
                return string.Empty;
            }
        }

        internal List<LicenseBackupItem> ReadBackups()
        {
            if (!Directory.Exists(Folder))
            {
                return new List<LicenseBackupItem>();
            }
            // Folders without Backup.xml are skipped. A missing attribute reads as null through
            // the string cast.
            return new DirectoryInfo(Folder).GetDirectories().Where(d => File.Exists(Path.Combine(d.FullName, "Backup.xml"))).Select(d =>
            {
                XElement backup = XElement.Load(Path.Combine(d.FullName, "Backup.xml"));
                return new LicenseBackupItem(d.Name, (string)backup.Attribute("Annotation"), (string)backup.Attribute("ToolAnnotation"), true);
            }).ToList();
        }

        internal bool Restore(string timeStamp)
        {
            try
            {
                string folder = Path.Combine(Folder, timeStamp);
                foreach (XElement file in XElement.Load(Path.Combine(folder, "Backup.xml")).Elements("File"))
                {
                    // Overwrites each original path with its copy. A failure stops the loop, and
                    // files restored before it stay restored.
                    File.Copy(Path.Combine(folder, (string)file.Attribute("Copy")), (string)file.Attribute("Source"), true);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageHandler.Instance.WriteExceptionToLog("Restoring the license configuration backup failed: " + timeStamp, ex, true);
                return false;
            }
        }

        internal void Delete(string timeStamp)
        {
            // Removes the folder recursively, with every copy and Backup.xml. Nothing here catches
            // errors.
            Directory.Delete(Path.Combine(Folder, timeStamp), true);
        }
    }
}
