using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Containers;

namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    /// <summary>
    /// This helper class serializes objects and XML documents 
    /// in files.
    /// </summary>
    public static class SerializeHelper
    {
        /// <summary>
        /// All state is static and shared by every caller; each public operation resets this
        /// message first, so it only reflects the last call.
        /// </summary>
        static string m_CurrentErrorMessage = null;
        static string m_ApplicationPath = null;
        static bool m_useDefault = true;
        /// <summary>
        /// The "Default" entry is only written through SetDefaultFileName; SetFileName and
        /// RemoveFileName refuse that id.
        /// </summary>
        static ExtendedDictionary<string, string> m_FileNames = new ExtendedDictionary<string, string>();

        /// <summary>
        /// Access to the internal use-default parameter
        /// </summary>
        public static bool UseDefault
        {
            get
            {
                return m_useDefault;
            }
            set
            {
                m_useDefault = value;
            }
        }

        /// <summary>
        /// Sets or resets the name of the file corresponding to the default file name.
        /// </summary>
        /// <param name="name">name of the file</param>
        public static void SetDefaultFileName(string name)
        {
            m_FileNames["Default"] = name;
        }

        /// <summary>
        /// Gets the file of a default file
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultFileName()
        {
            // Throws if no default has been set yet, assuming the dictionary indexer behaves like
            // Dictionary's.
            return m_FileNames["Default"];
        }

        /// <summary>
        /// Get the current error as a string (can be null).
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentErrorMessage()
        {
            return m_CurrentErrorMessage;
        }

        /// <summary>
        /// Set a name or file for a given id. Set "Default" to get a default file.
        /// </summary>
        /// <param name="id">id of the file to bind to; "Default" to access default file</param>
        /// <param name="fn">file name of the file; include directories (relative to the application path)</param>
        /// <returns>true when file was set; false when an error occured</returns>
        public static bool SetFileName(string id, string fn)
        {
            m_CurrentErrorMessage = null;

            if (id == null)
            {
                // A null id throws rather than returning false, unlike the "Default" case which
                // only sets the error message.
                throw new ArgumentException("Null reference of string argument");
            }
            else
            {
                // Any other id, including an empty string, is accepted, and a null file name is
                // stored as given.
                if (id != "Default")
                {
                    m_FileNames[id] = fn;
                    return true;
                }
                else
                {
                    m_CurrentErrorMessage = "Set default value explicitly and not with id.";
                    return false;
                }
            }
        }

        /// <summary>
        /// Remove the file name of a given id.
        /// </summary>
        /// <param name="id">id of the file</param>
        /// <returns>true when a name has been removed and false otherwise</returns>
        public static bool RemoveFileName(string id)
        {
            m_CurrentErrorMessage = null;

            if (id == null)
            {
                throw new ArgumentException("Null reference of string argument");
            }
            else
            {
                if (id != "Default")
                {
                    return m_FileNames.Remove(id);
                }
                else
                {
                    m_CurrentErrorMessage = "Set default value explicitly and not with id.";
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the file name attached to the given id.
        /// </summary>
        /// <param name="id">The id</param>
        /// <returns>the file name or null if the default is not used and there is no entry corresponding to the id</returns>
        public static string GetFileName(string id)
        {
            // An unknown id falls back to the "Default" entry while UseDefault is true, so a
            // missing default makes this lookup throw instead of returning null.
            if (m_FileNames.ContainsKey(id))
            {
                return m_FileNames[id];
            }
            else
            {
                if (m_useDefault)
                {
                    return m_FileNames["Default"];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// return the keys of the SerializeHelper
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> GetFileNameKeys()
        {
            return m_FileNames.Keys;
        }

        /// <summary>
        /// Path to the directory of the ConfigurationDesk executable.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                return m_ApplicationPath;
            }
            set
            {
                m_ApplicationPath = value;
            }
        }

        /// <summary>
        /// Combines the application path and the file name to build the total path of 
        /// a file.
        /// </summary>
        /// <param name="id">id of the file</param>
        /// <returns>the built path; <value>null</value> if some problem occured</returns>
        public static string GetStoragePath(string id)
        {
            return GetStoragePathInternal(id);
        }

        /// <summary>
        /// Combines the application path and the file name to build the total path of 
        /// a file.
        /// </summary>
        /// <param name="id">id of the file</param>
        /// <returns>the built path; <value>null</value> if some problem occurred</returns>
        [Browsable(false)]
        static string GetStoragePathInternal(string id)
        {
            m_CurrentErrorMessage = null;
            try
            {
                string fn = GetFileName(id);
                if (fn != null)
                {
                    // Path.Combine throws ArgumentNullException while ApplicationPath is unset;
                    // that case is caught below and turned into a null result. If fn is rooted, it
                    // replaces the application path.
                    return Path.Combine(m_ApplicationPath, fn);
                }
                else
                {
                    return null;
                }
            }
            catch (ArgumentNullException x)
            {
                m_CurrentErrorMessage = x.Message;
                return null;
            }
        }

        /// <summary>
        /// Checks whether a file exists.
        /// </summary>
        /// <param name="id">id of the file</param>
        /// <returns>true if a file exists with the path formed from the id; false otherwise</returns>
        public static bool FileExists(string id)
        {
            // A null path returns false, and the message left by GetStoragePathInternal is kept
            // for the caller.
            m_CurrentErrorMessage = null;
            string fullName = GetStoragePathInternal(id);
            if (fullName != null)
            {
                try
                {
                    return File.Exists(fullName);
                }
                catch (IOException x)
                {
                    m_CurrentErrorMessage = x.Message;
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Serializes an object into a file.
        /// </summary>
        /// <param name="id">id of the file</param>
        /// <param name="ob">the object</param>
        /// <returns>true when the operation succeeded; false otherwise</returns>

        public static bool SerializeObject(string id, object ob)
        {
            // Returns false with no message when the id resolves to no file name.
            m_CurrentErrorMessage = null;
            string fullName = GetStoragePathInternal(id);
            if (fullName != null)
            {
                try
                {
                    // write file
                    using (StreamWriter text_writer = new StreamWriter(fullName))
                    {
                    // The serializer is built from the runtime type, so the file root matches the
                    // object's actual class, not the declared parameter type.
                    XmlSerializer tempSer = new XmlSerializer(ob.GetType());
                    tempSer.Serialize(text_writer, ob);
                    // The writer is closed also on a serialization error, though the file may be
                    // left partly written. IO errors are not caught here.
                    text_writer.Close();
                    }
                    return true;
                }
                catch (InvalidOperationException x)
                {
                    m_CurrentErrorMessage = x.Message;
                    return false;
                }
            }
            return false;
        }

        public static bool SerializeXmlDocument(string id, XmlDocument d)
        {
            m_CurrentErrorMessage = null;
            string fullName = GetStoragePathInternal(id);
            if (fullName != null)
            {
                try
                {
                    // Only XmlException is caught; file-system errors from Save reach the caller.
                    d.Save(fullName);
                    return true;
                }
                catch (XmlException x)
                {
                    m_CurrentErrorMessage = x.Message;
                    return false;
                }
            }
            return false;
        }

        public static XmlDocument OpenXmlDocumentFromFile(string id)
        {
            m_CurrentErrorMessage = null;
            // Checking existence first lets a path error from FileExists be kept, with "File not
            // found" set only when there was no other message.
            if (!FileExists(id))
            {
                if (m_CurrentErrorMessage == null)
                    m_CurrentErrorMessage = "File not found";

                return null;
            }

            XmlDocument doc = new XmlDocument();
            try
            {
                // The path is resolved a second time; it matches the checked one as long as the
                // file names and application path are not changed in between.
                doc.Load(GetStoragePath(id));
            }
            catch (XmlException x)
            {
                m_CurrentErrorMessage = x.Message;
                return null;
            }

            return doc;
        }

        public static XmlDocument OpenXmlDocumentFromNewXmlFile(string id, string root)
        {
            m_CurrentErrorMessage = null;
            // Refuses to overwrite, so an existing file is never replaced by an empty root
            // element.
            if (FileExists(id))
            {
                m_CurrentErrorMessage = "File already exists";
                return null;
            }

            // FileExists returned false because of an error, not because the file is missing, so
            // nothing is created.
            if (m_CurrentErrorMessage != null)
                return null;

            try
            {
                // Writes a document holding only an empty root element, then reloads it so the
                // caller gets it as read from disk.
                XmlWriter w = XmlWriter.Create(GetStoragePath(id));
                w.WriteStartElement(root);
                w.WriteEndElement();
                w.Flush();
                w.Close();
                return OpenXmlDocumentFromFile(id);
            }
            catch (ArgumentNullException x)
            {
                m_CurrentErrorMessage = x.Message;
            }
            catch (IOException x)
            {
                m_CurrentErrorMessage = x.Message;
            }

            return null;
        }
    }
}
