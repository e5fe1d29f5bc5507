/*
 * Small helpers for the session manager's dialogs. They turn an installation set kind into display
 * text, choose the folder a file dialog opens in and the folder to keep after it closes, and hold
 * one sortable licence backup entry. The helpers do not depend on each other. MruPathAccessor
 * neither reads nor writes settings: the caller passes in the stored folder and saves whatever
 * StoreLastDirectory returns.
 */
using System;
using System.IO;
using torneTec.SessionManagerInterfaces.Enums;

namespace torneTec.SessionManagerGUI.Utils
{
    internal static class InstallationSetKindExtensions
    {
        internal static string ToDisplayString(this InstallationSetKind kind)
        {
            // Only CustomUserInstallationSet gets a spaced wording; any other kind shows its plain
            // enum name.
            return kind == InstallationSetKind.CustomUserInstallationSet ? "Custom user installation set" : kind.ToString();
        }
    }

    /// <summary>
    /// The most recently used folder of a file dialog, kept in the user settings.
    /// </summary>
    internal static class MruPathAccessor
    {
        internal static string GetLastDirectory(string lastDirectory)
        {
            // Falls back to the user's Documents folder when nothing is stored or the stored
            // folder no longer exists.
            return !string.IsNullOrEmpty(lastDirectory) && Directory.Exists(lastDirectory)
                ? lastDirectory
                : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        internal static string StoreLastDirectory(bool? dialogResult, string lastDirectory, string fileName)
        {
            // Keeps the old folder when the dialog was cancelled (false or null) or no file was
            // chosen; otherwise takes the file's folder, e.g. C:\Data\x.lic gives C:\Data.
            return dialogResult == true && !string.IsNullOrEmpty(fileName) ? Path.GetDirectoryName(fileName) : lastDirectory;
        }
    }

    /// <summary>
    /// A licence configuration backup (baseline), named by its time stamp.
    /// </summary>
    public class LicenseBackupItem : IComparable<LicenseBackupItem>
    {
        public LicenseBackupItem(string timeStamp, string annotation, string toolAnnotation, bool canUserDelete)
        {
            TimeStamp = timeStamp;
            Annotation = annotation;
            ToolAnnotation = toolAnnotation;
            CanUserDelete = canUserDelete;
        }

        /// <summary>
        /// The only member that can change after construction.
        /// </summary>
        public bool IsSelected { get; set; }

        public string TimeStamp { get; private set; }

        public string Annotation { get; private set; }

        public string ToolAnnotation { get; private set; }

        public bool CanUserDelete { get; private set; }

        /// <summary>
        /// Sorts by the characters of the stamp, which is time order only for stamps written
        /// largest unit first at a fixed width; other must not be null.
        /// </summary>
        public int CompareTo(LicenseBackupItem other)
        {
            return string.CompareOrdinal(TimeStamp, other.TimeStamp);
        }

        public override string ToString()
        {
            return TimeStamp + " " + Annotation;
        }
    }
}
