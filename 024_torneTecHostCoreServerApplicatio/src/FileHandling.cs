using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame.CoreApplicationManagement.Messages;

namespace torneTec.HostCoreServer.ApplicationFrame
{
    /// <summary>
    /// Class <see cref="FileHandling"/> that is used for build result files management
    /// </summary>
    [Serializable()]
    class FileHandling
    {
        /// <summary>
        /// Stored by the constructor and not read anywhere else in this class.
        /// </summary>
        ICoreBaseObject buildManager = null;
        /// <summary>
        /// Class <see cref="FileHandling"/> constructor
        /// </summary>
        /// <param name="buildManager"></param>
        public FileHandling(ICoreBaseObject buildManager)
        {
            this.buildManager = buildManager;
        }
        /// <summary>
        /// This method copy source files to the target directory
        /// </summary>
        /// <param name="sourceDir">Directory URI where the files need to be taken from</param>
        /// <param name="targetDir">Directory URI where the files will be copied</param>
        /// <returns>True if any error occurred during the copy of the files, or else false</returns>
        public bool CopyFiles(string sourceDir, string targetDir)
        {
            // Every public method here returns true on failure and false on success, the reverse
            // of a success flag, so callers must test for true to detect an error.
            bool errorOccurred = false;
            // A missing source folder is created instead of reported, so the copy then finds
            // nothing and returns false.
            if (!Directory.Exists(sourceDir))
            {
                // Create the directory if it doesn't already exist
                CreateFolder(sourceDir);
            }
            // The result of CreateFolder is ignored; if the target cannot be created, each later
            // CopyTo fails and is reported per file.
            if (!Directory.Exists(targetDir))
            {
                // Create the directory if it doesn't already exist
                CreateFolder(targetDir);
            }
            errorOccurred = false;
            try
            {
                // Coping will be done only on FileSystem level,
                // not relevant anymore which type of file is involved.
                DirectoryInfo directory = new DirectoryInfo(sourceDir);
                // Print all subdirectorys that should not exists and won't be copied
                foreach (DirectoryInfo subdirectory in directory.GetDirectories())
                {
                    // Subfolders only produce a warning and are never copied or counted as an
                    // error, so only the top level of the source is copied.
                    MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_W_UNEXPECTEDFOLDER(subdirectory.Name, sourceDir));
                }
                // Copy all files to the target directory that do not already exist there
                foreach (FileInfo file in directory.GetFiles())
                {
                    string destinationFileName = Path.Combine(targetDir, file.Name);
                    try
                    {
                        // Files that already exist in the target are skipped silently and never
                        // overwritten, so an older file with the same name stays in place.
                        if (!File.Exists(destinationFileName))
                        {
                            file.CopyTo(destinationFileName);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A single file failure is reported and the loop goes on, so one locked
                        // file does not stop the rest from being copied.
                        MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_COPYFILE(file.Name,targetDir,exc.Message));
                        errorOccurred = true;
                    }
                }
                
            }
            catch
            {
                // A failure while listing the source folder returns true without submitting any
                // message.
                return true;
            }
            return errorOccurred;
        }

        /// <summary>
        /// This method move source files to a target directory
        /// </summary>
        /// <param name="sourceDir">Source directory</param>
        /// <param name="targetDir">Directory URI where the copied files will be moved to</param>
        /// <returns>True if an error occurred during the process, or else False</returns>
        public bool MoveFiles(string sourceDir, string targetDir)
        {
            bool errorOccurred = false;
            // Unlike CopyFiles, a missing source ends the move at once. The return value is the
            // creation result, so a missing source that was created returns false.
            if (!Directory.Exists(sourceDir))
            {
                // Create the directory if it doesn't already exist
                return CreateFolder(sourceDir);
            }
            if (!Directory.Exists(targetDir))
            {
                // Create the directory if it doesn't already exist
                CreateFolder(targetDir);
            }

            errorOccurred = false;
            try
            {
                // Get source directory informations and move every file to the target directory
                DirectoryInfo directory = new DirectoryInfo(sourceDir);
                // Files and subfolders are both listed here, so unlike CopyFiles whole
                // subdirectories are moved along with the files.
                foreach (FileSystemInfo info in directory.GetFileSystemInfos())
                {
                    string destinationFileName = Path.Combine(targetDir, info.Name);
                    try
                    {
                        FileInfo file = info as FileInfo;
                        DirectoryInfo subdir = info as DirectoryInfo;

                        // A file whose name already exists in the target is left in the source
                        // without a report, so the source can still hold entries after a move
                        // without errors.
                        if ((file != null) && (!File.Exists(destinationFileName)))
                        {
                            file.MoveTo(destinationFileName);
                        }
                        // The same skip rule applies to subfolders: an existing target folder is
                        // never merged or replaced.
                        if ((subdir != null) && (!Directory.Exists(destinationFileName)))
                        {
                            subdir.MoveTo(destinationFileName);
                        }
                    }
                    catch (Exception exc)
                    {
                        // The error is reported under the entry name for both files and folders,
                        // and the remaining entries are still moved.
                        MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_MOVEFILE(info.Name, targetDir, exc.Message));
                        errorOccurred = true;
                    }
                }
            }
            catch
            {
                return true;
            }
            return errorOccurred;
        }

        /// <summary>
        /// This method removes source files from their target directory
        /// </summary>
        /// <param name="targetDir">URI of the directory where all the interested files are and need to be removed</param>
        /// <returns>True if any error occurred during the deletion of the files, or else false</returns>
        public bool RemoveFiles(string targetDir)
        {

            // Only files directly in targetDir are deleted; subfolders and the folder itself are
            // kept.
            bool errorOccurred = false;
            try
            {
                // Remove the application files and log files completly
                DirectoryInfo directory = new DirectoryInfo(targetDir);
                // A missing targetDir makes GetFiles throw, which the outer catch turns into true
                // with no message.
                foreach (FileInfo file in directory.GetFiles())
                {
                    try
                    {
                        file.Delete();
                    }
                    catch
                    {
                        // A failed delete is raised as a warning, not an error, but the method
                        // still returns true.
                        MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_W_DELETEOLDBUILDRESULT(file.Name));
                        errorOccurred = true;
                    }
                }
            }
            catch
            {
                return true;
            }
            return errorOccurred;
        }

        /// <summary>
        /// This method checks whether a deny rule for reading exists in the target directory for the current user
        /// </summary>
        /// <param name="directory">URI of the directory where we will check read access</param>
        /// <returns>True if no read deny rule for the current user was found, or else False</returns>
        public bool CheckReadAccess(DirectoryInfo directory)
        {
            bool denyRead = false;

            // A missing folder is created first, because GetAccessControl on a folder that does
            // not exist would throw.
            if (!Directory.Exists(directory.FullName))
            {
                // Create the directory if it doesn't already exist
                CreateFolder(directory.FullName);
            }
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            // Rules come back as SecurityIdentifier so they can be compared directly with the
            // current user's SID. Inherited rules are included, and rules for groups the user
            // belongs to are not matched.
            AuthorizationRuleCollection rules = directory.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));

            // Go through the rules returned from the DirectorySecurity
            foreach (FileSystemAccessRule rule in rules)
            {
                // If we found a rule for the current user...
                if ((identity.User.Equals(rule.IdentityReference)))
                {
                    // Check to see if this is a deny rule
                    if (rule.AccessControlType.Equals(AccessControlType.Deny))
                    {
                        // If this is a deny rule, check to see if the Read right is denied
                        if ((rule.FileSystemRights & FileSystemRights.Read) == FileSystemRights.Read)
                        {
                            denyRead = true; // Deny right is present ... the current user is
                            // denied the right to read in the desired folder
                        }
                    }
                }
            }
            // Returns true when access is possible, the reverse of the error-flag convention of
            // the other methods.
            if(denyRead == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method checks if any entry in the directory has the read-only flag set
        /// </summary>
        /// <param name="sourceDir">URI of the directory we want to check</param>
        /// <returns>True if a read-only entry was found, or else False</returns>
        public bool CheckForReadOnlyFlag(string sourceDir)
        {
            bool readOnlyFlagOnTmpDirectory = false;
            // As in CheckReadAccess, a missing folder is created, so an empty new folder reports
            // no read-only entries.
            if (!Directory.Exists(sourceDir))
            {
                // Create the directory if it doesn't already exist
                CreateFolder(sourceDir);
            }
            DirectoryInfo directory = new DirectoryInfo(sourceDir);
            // Only entries directly in the folder are checked; read-only items deeper down are not
            // found.
            foreach (FileSystemInfo info in directory.GetFileSystemInfos())
            {
                if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // The full path is passed so the user can find each read-only entry, and every
                    // such entry gets its own warning.
                    MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_W_DELETEOLDBUILDRESULT(info.FullName));
                    readOnlyFlagOnTmpDirectory = true;
                }
            }
            return readOnlyFlagOnTmpDirectory;
        }

        /// <summary>
        /// This method remove a folder and all its content
        /// </summary>
        /// <param name="dir">String URI to the folder that we want to remove</param>
        /// <returns>True if an error occurred, else False</returns>
        public bool RemoveFolder(string dir)
        {
            try
            {
                // A path that exists as neither a directory nor a file counts as success.
                if (Directory.Exists(dir))
                {
                    // Deletes recursively. A read-only file inside makes this throw, which is
                    // reported below and returns true.
                    Directory.Delete(dir, true);
                }
                else if (File.Exists(dir)) // This is for single file links
                {
                    File.Delete(dir);
                }
            }

            catch (Exception exc)
            {
                MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_REMOVEFOLDER(dir, exc.Message));
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method create a folder
        /// </summary>
        /// <param name="dir">String URI to the folder that we want to create</param>
        /// <returns>True if an error occurred, else False</returns>
        public bool CreateFolder(string dir)
        {
            try
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists, so calling this again is harmless.
                Directory.CreateDirectory(dir);
            }
            catch (Exception exc)
            {
                MessageWrapper.SubmitMessage(new COREAPPLMANAGEMENT_E_CREATEFOLDER(dir, exc.Message));
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method tries to remove a folder. If it is not successful, the user is still able to
        /// To remove this folder manually, afterwards. In this case, the folder is added to a list and
        /// as a warning this list is shown to the user.
        /// </summary>
        /// <param name="dir">String URI to the folder that we want to remove</param>
        /// <param name="folderList">String list with all folders that could not be removed.</param>
        /// <returns>True if an error occurred, else False</returns>
        public bool RemoveFolderAndGetList(string dir, ref string folderList)
        {
            // RemoveFolder returns true on failure, so the path is added only when removal failed.
            bool removalFailed = RemoveFolder(dir);
            if (removalFailed)
            {
                // The first entry starts on a new line and later ones are joined by a comma and a
                // newline, e.g. "\nA, \nB". A null list is treated like a non-empty one and gives
                // ", \nA".
                if (folderList == "")
                {
                    folderList = "\n" + dir;
                    return removalFailed;
                }
                folderList = folderList + ", \n" + dir;
            }
            return removalFailed;
        }
    }
}
